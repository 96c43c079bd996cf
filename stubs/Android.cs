// Plain stand-ins for the Android plug-in: Google Play billing (AndroidInAppPurchaseManager,
// BillingResult, GooglePurchaseTemplate), native dialogs (AndroidMessage) and local
// notifications (AndroidNotificationBuilder, AndroidNotificationManager, SA.Common.Pattern).
// Billing answers UNPAID: connecting and retrieving the products succeed, a purchase fails and
// nothing is owned; only a test's own MarkPaid/MarkOwned call changes that. Results arrive on
// the next frame, as the device's answers do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
    public string SKU;
    public string PackageName;
}

public class BillingResult
{
    public int response;
    public GooglePurchaseTemplate purchase;

    public BillingResult(int response, GooglePurchaseTemplate purchase) { this.response = response; this.purchase = purchase; }

    public bool isSuccess { get { return response == 0; } }
    public bool IsSuccess { get { return isSuccess; } }
}

public class AndroidInventory
{
    internal readonly HashSet<string> owned = new HashSet<string>();

    public bool IsProductPurchased(string sku) { return owned.Contains(sku); }
}

public class AndroidInAppPurchaseManager : SA.Common.Pattern.Singleton<AndroidInAppPurchaseManager>
{
    public const string PackageName = "game.standin";

    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    static AndroidInventory inventory = new AndroidInventory();
    static readonly HashSet<string> paid = new HashSet<string>();

    /// <summary>The answer to a purchase that is not paid, or a consume of a product not owned; -1002 by default.</summary>
    public static int failResponse = -1002;

    readonly List<string> products = new List<string>();
    readonly List<Action> answers = new List<Action>();

    public static AndroidInAppPurchaseManager Client { get { return Instance; } }

    public AndroidInventory Inventory { get { return inventory; } }

    /// <summary>Test only: the next purchase of sku is paid.</summary>
    public static void MarkPaid(string sku) { paid.Add(sku); }

    /// <summary>Test only: sku is owned already.</summary>
    public static void MarkOwned(string sku) { inventory.owned.Add(sku); }

    internal static void ResetStandIn()
    {
        DropListeners();
        inventory = new AndroidInventory();
        paid.Clear();
        failResponse = -1002;
    }

    internal static void DropListeners()
    {
        ActionProductPurchased = null;
        ActionProductConsumed = null;
        ActionBillingSetupFinished = null;
        ActionRetrieveProducsFinished = null;
    }

    public void AddProduct(string sku) { products.Add(sku); }

    public void Connect() { Answer(() => ActionBillingSetupFinished, 0, null); }

    public void RetrieveProducDetails() { Answer(() => ActionRetrieveProducsFinished, 0, null); }

    public void Purchase(string sku)
    {
        if (paid.Remove(sku))
        {
            inventory.owned.Add(sku);
            Answer(() => ActionProductPurchased, 0, sku);
        }
        else
        {
            Answer(() => ActionProductPurchased, failResponse, sku);
        }
    }

    public void Consume(string sku)
    {
        bool owned = inventory.owned.Remove(sku);
        Answer(() => ActionProductConsumed, owned ? 0 : failResponse, sku);
    }

    void Answer(Func<Action<BillingResult>> handler, int response, string sku)
    {
        GooglePurchaseTemplate purchase = sku == null ? null : new GooglePurchaseTemplate { SKU = sku, PackageName = PackageName };
        answers.Add(() => handler()?.Invoke(new BillingResult(response, purchase)));
    }

    void Update()
    {
        Action[] now = answers.ToArray();
        answers.Clear();
        foreach (Action a in now) a();
    }
}

public static class AndroidMessage
{
    /// <summary>The dialogs shown: title and message.</summary>
    public static readonly List<KeyValuePair<string, string>> shown = new List<KeyValuePair<string, string>>();

    public static void Create(string title, string message)
    {
        shown.Add(new KeyValuePair<string, string>(title, message));
        Console.Error.WriteLine("dialog: " + title + ": " + message);
    }
}

public class AndroidNotificationBuilder
{
    public int id;
    public string title;
    public string message;
    public int time;
    public string largeIcon;
    public string iconName;

    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        this.id = id;
        this.title = title;
        this.message = message;
        this.time = time;
    }

    public void SetLargeIcon(string name) { largeIcon = name; }
    public void SetIconName(string name) { iconName = name; }
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
    /// <summary>The notifications the device has scheduled.</summary>
    public readonly List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();

    public void ScheduleLocalNotification(AndroidNotificationBuilder builder) { scheduled.Add(builder); }
}

namespace SA.Common.Pattern
{
    /// <summary>One instance on its own object in the scene, made when first asked for.</summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }
    }
}

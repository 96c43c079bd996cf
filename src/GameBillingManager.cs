/*
 * Wraps the Android in-app purchase client for the game. init registers every store SKU, attaches
 * the purchase, consume and setup event handlers, and connects. When setup succeeds, product
 * details are fetched, and on success UpdateStoreData consumes any consumables still owned and
 * re-grants owned non-consumables that are missing from the local inventory; only then does
 * isInited turn true. A successful purchase of a consumable only triggers a consume, and its
 * currency, revive and analytics report follow when the consume event arrives, while
 * non-consumables are granted directly in the purchase handler. All fields are static, so init
 * must run before purchase or consume for any result to be handled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoBehaviour, but every field and method apart from the empty constructor is
/// static, so callers go through the class name rather than a component instance.
/// </summary>
public class GameBillingManager : MonoBehaviour {
	
	/// <summary>
	/// Set to true only by OnRetrieveProductsFinised, after a successful product-details fetch and
	/// the recovery pass in UpdateStoreData; nothing in this class sets it back to false.
	/// </summary>
	static bool _isInited = false;
	
	/// <summary>
	/// SKU constants. Each one is registered in init and matched by string in the switch
	/// statements, so the text must equal the product id the store reports on a purchase, or that
	/// purchase falls through every case.
	/// </summary>
	public const string PET_COINS_SMALL_20 = "com.selrelia.littlepets.fox.consumables.petcoins.20";
	public const string PET_COINS_SMALL_100 = "com.selrelia.littlepets.fox.consumables.petcoins.100";
	public const string PET_COINS_SMALL_500 = "com.selrelia.littlepets.fox.consumables.petcoins.500";
	public const string PET_COINS_SMALL_5000 = "com.selrelia.littlepets.fox.consumables.petcoins.5000";
	
	/// <summary>
	/// The discounted coin packs credit the same 100 and 500 coins as their full-price twins; they
	/// differ only in the analytics amount, 2 and 10 instead of 4 and 20, before the commission
	/// factor.
	/// </summary>
	public const string PET_COINS_SMALL_100_DIS = "com.selrelia.littlepets.fox.consumables.petcoins.100.discount";
	public const string PET_COINS_SMALL_500_DIS = "com.selrelia.littlepets.fox.consumables.petcoins.500.discount";


	/// <summary>
	/// Acorn packs follow the consumable path: consume after purchase, then credit
	/// CurrencyType.acorns in OnProcessingConsumeProduct.
	/// </summary>
	public const string PET_ACORNS_SMALL_20 = "com.selrelia.littlepets.fox.consumables.acorns.20";
	public const string PET_ACORNS_SMALL_200 = "com.selrelia.littlepets.fox.consumables.acorns.200";

	/// <summary>
	/// Crystal packs follow the same consumable path and credit CurrencyType.crystals.
	/// </summary>
	public const string CRYSTALS_SMALL_80 = "com.selrelia.littlepets.fox.consumables.crystals.80";
	public const string CRYSTALS_SMALL_200 = "com.selrelia.littlepets.fox.consumables.crystals.200";


	/// <summary>
	/// Non-consumable SKUs are never consumed, so the store inventory keeps listing them as
	/// purchased, and UpdateStoreData can re-grant them whenever the local inventory lacks them.
	/// </summary>
	public const string PET_HUSKEY          = "com.selrelia.littlepets.fox.nonconsumables.pet.huskey";
	public const string PET_PINGUIN 	= "com.selrelia.littlepets.fox.nonconsumables.pet.pinguin";
	public const string ITEM_UMBRELLA 		= "com.selrelia.littlepets.fox.nonconsumables.item.umbrella";
	/// <summary>
	/// Grants the same item 504 as PET_HUSKEY and reports the same amount; only the menu toggles
	/// after purchase differ.
	/// </summary>
	public const string ACTION_HUSKEY 		= "com.selrelia.littlepets.fox.nonconsumables.pet.huskey.discount";
	public const string ITEM_CHEROCKIE	= "com.selrelia.littlepets.fox.nonconsumables.item.warbonnet";
	/// <summary>
	/// Declared among the non-consumables but routed like a consumable: it is consumed after
	/// purchase and during recovery, and its effect, PetRevive, runs in the consume handler.
	/// </summary>
	public const string RESSURECT_PET	= "com.selrelia.littlepets.fox.consumables.ressurect";

	/// <summary>
	/// Each set SKU grants three item ids. Its _DIS variant grants the same three items and reports
	/// 2 instead of 4 to analytics.
	/// </summary>
	public const string SET_ITEMS_GANGSTA	= "com.selrelia.littlepets.fox.nonconsumables.set.gangsta";
	public const string SET_ITEMS_GANGSTA_DIS	= "com.selrelia.littlepets.fox.nonconsumables.set.gangsta.discount";

	public const string SET_ITEMS_DICTATOR	= "com.selrelia.littlepets.fox.nonconsumables.set.dictator";
	public const string SET_ITEMS_DICTATOR_DIS	= "com.selrelia.littlepets.fox.nonconsumables.set.dictator.discount";

	public const string SET_ITEMS_DOCTOR	= "com.selrelia.littlepets.fox.nonconsumables.set.doctor";
	public const string SET_ITEMS_DOCTOR_DIS	= "com.selrelia.littlepets.fox.nonconsumables.set.doctor.discount";

	public const string SET_ITEMS_HIPPY	= "com.selrelia.littlepets.fox.nonconsumables.set.hippy";
	public const string SET_ITEMS_HIPPY_DIS	= "com.selrelia.littlepets.fox.nonconsumables.set.hippy.discount";

	public const string SET_ITEMS_SIR	= "com.selrelia.littlepets.fox.nonconsumables.set.sir";
	public const string SET_ITEMS_SIR_DIS	= "com.selrelia.littlepets.fox.nonconsumables.set.sir.discount";

	public const string SET_ITEMS_MONROE	= "com.selrelia.littlepets.fox.nonconsumables.set.monroe";
	public const string SET_ITEMS_MONROE_DIS	= "com.selrelia.littlepets.fox.nonconsumables.set.monroe.discount";

	/// <summary>
	/// These three sets have no discounted variant. Halloween reports 10 to analytics, and the
	/// other two report 4.
	/// </summary>
	public const string SET_ITEMS_CYBERRED = "com.selrelia.littlepets.fox.nonconsumables.set.cyberred";
	public const string SET_ITEMS_LEPRECHAUN = "com.selrelia.littlepets.fox.nonconsumables.set.leprechaun";
	public const string SET_ITEMS_HALLOWEEN = "com.selrelia.littlepets.fox.nonconsumables.set.halloween";

	private static bool ListnersAdded = false;



	private static Action<BillingResult> purchasedCallback;
	private static Action<BillingResult> consumedCallback;
	private static Action<BillingResult> setupFinishedCallback;



	private static Dictionary<string, int> productAmounts;
	private static Dictionary<string, int> productPrices;
	/// <summary>
	/// Scales every analytics amount: the reported value is the whole number in each case times
	/// this factor. For example, a full set reports 4 * 0.7f, about 2.8 after the cast to decimal.
	/// The field is public and static, so a change affects every later report.
	/// </summary>
	public static float _comission=0.7f;


	private static Action<BillingResult> retrieveFinishedCallback;
	private static Action<BillingResult> purchaseRecoveredCallback;
	private static Action<BillingResult> consumeRecoveredCallback;



	public GameBillingManager()
	{
	}
	
	/// <summary>
	/// Must run before any purchase. It registers SKUs, wires event handlers and starts the
	/// connection, then returns before setup finishes; the rest of the start-up runs in
	/// OnBillingConnected and OnRetrieveProductsFinised, and isInited stays false until then.
	/// </summary>
	public static void init(){
	


			// Each of the 31 SKU constants is registered here, in the same groups as they are
			// declared.
			AndroidInAppPurchaseManager.Client.AddProduct(PET_COINS_SMALL_20);
			AndroidInAppPurchaseManager.Client.AddProduct(PET_COINS_SMALL_100);
			AndroidInAppPurchaseManager.Client.AddProduct(PET_COINS_SMALL_500);
			AndroidInAppPurchaseManager.Client.AddProduct(PET_COINS_SMALL_5000);
			
			AndroidInAppPurchaseManager.Client.AddProduct(PET_COINS_SMALL_100_DIS);
			AndroidInAppPurchaseManager.Client.AddProduct(PET_COINS_SMALL_500_DIS);
			
			AndroidInAppPurchaseManager.Client.AddProduct(PET_ACORNS_SMALL_20);
			AndroidInAppPurchaseManager.Client.AddProduct(PET_ACORNS_SMALL_200);
			
			AndroidInAppPurchaseManager.Client.AddProduct(CRYSTALS_SMALL_80);
			AndroidInAppPurchaseManager.Client.AddProduct(CRYSTALS_SMALL_200);
			
			AndroidInAppPurchaseManager.Client.AddProduct(PET_HUSKEY);
			AndroidInAppPurchaseManager.Client.AddProduct(PET_PINGUIN);
			
			AndroidInAppPurchaseManager.Client.AddProduct(ITEM_UMBRELLA);
			
			AndroidInAppPurchaseManager.Client.AddProduct(ACTION_HUSKEY);
			AndroidInAppPurchaseManager.Client.AddProduct(ITEM_CHEROCKIE);
			
			
			AndroidInAppPurchaseManager.Client.AddProduct(RESSURECT_PET);


		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_GANGSTA);
		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_GANGSTA_DIS);

		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_DICTATOR);
		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_DICTATOR_DIS);

		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_DOCTOR);
		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_DOCTOR_DIS);

		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_HIPPY);
		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_HIPPY_DIS);

		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_SIR);
		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_SIR_DIS);

		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_MONROE);
		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_MONROE_DIS);

		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_CYBERRED);

		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_LEPRECHAUN);

		AndroidInAppPurchaseManager.Client.AddProduct(SET_ITEMS_HALLOWEEN);



		// Removing each handler before adding it means a repeated init leaves one subscription.
		// Two subscriptions would run every grant twice per event. Removing a delegate that is not
		// attached has no effect in C#.
		AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;

		
        // The setup handler is re-added the same way. OnBillingConnected detaches itself on its
        // first call, so it runs once per connect.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
			
		// Connect is called only after all handlers are attached, so the setup result already has
		// a listener when it arrives.
		AndroidInAppPurchaseManager.Client.Connect();
		ListnersAdded = true;



	}
	
	/// <summary>
	/// Starts a store purchase and returns at once; the outcome comes later through
	/// OnProductPurchased. No isInited check is made here, so a caller that needs setup to be
	/// complete must check isInited itself.
	/// </summary>
	public static void purchase (string SKU){

		AndroidInAppPurchaseManager.Client.Purchase(SKU);
	}
	
	
	/// <summary>
	/// Requests a consume of an owned SKU. For consumables, the reward is not granted here; it
	/// comes in OnProcessingConsumeProduct when OnProductConsumed reports success.
	/// </summary>
	public static void consume (string SKU){

		AndroidInAppPurchaseManager.Client.Consume(SKU);
	}
	
	

	/// <summary>
	/// Becomes true only after connect, product fetch and recovery have all been issued
	/// successfully. The recovery consumes may still be pending at that point.
	/// </summary>
	public static bool isInited {
		get { return _isInited; }
	}
	
	

	
	/// <summary>
	/// Called only for successful purchases. Consumable SKUs are passed on to consume, with no
	/// grant or analytics here. Non-consumables are granted at once through ItemBuyReal, followed
	/// by a dialog, bottom-menu changes and an analytics report. A SKU with no case has no effect.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		switch(purchase.SKU) {
			
		// Only a consume request is sent here. If the consume result never arrives, the store
		// inventory can still list the SKU as purchased, and UpdateStoreData consumes it on the
		// next successful setup.
		case PET_COINS_SMALL_20:
			consume(PET_COINS_SMALL_20);
			break;
			
			
			
		case PET_COINS_SMALL_100:
			consume(PET_COINS_SMALL_100);
			break;
			
			
			
		case PET_COINS_SMALL_500:
			consume(PET_COINS_SMALL_500);
			break;
			
			
			
		case PET_COINS_SMALL_5000:
			consume(PET_COINS_SMALL_5000);
			break;
			
			

		case PET_COINS_SMALL_100_DIS:
			consume(PET_COINS_SMALL_100_DIS);
			break;
			
			
			
		case PET_COINS_SMALL_500_DIS:
			consume(PET_COINS_SMALL_500_DIS);
			break;


			

			
			
		case PET_ACORNS_SMALL_20:
			consume(PET_ACORNS_SMALL_20);
			break;
			
			

			
		case PET_ACORNS_SMALL_200:
			consume(PET_ACORNS_SMALL_200);
			break;
			
			
		// Crystal purchases are consumed like coin packs; the crystal credit is added in the
		// consume handler.
		case CRYSTALS_SMALL_80:
			consume(CRYSTALS_SMALL_80);
			break;
			
			
		case CRYSTALS_SMALL_200:
			consume(CRYSTALS_SMALL_200);
			break;
			
			
			
			
		// The revive is not done here. It happens in OnProcessingConsumeProduct once the consume
		// succeeds.
		case RESSURECT_PET:
			consume(RESSURECT_PET);
			break;
			
			
		// Grants item 300, shows its name from the items database, clears the Open_ActionUmbrella
		// bool and reports 1 * 0.7, about 0.7.
		case ITEM_UMBRELLA:
			
			GlobalClass.Instance.gui.ItemBuyReal(300);

			AndroidMessage.Create("Purchase Successful", "You get item: " + GlobalClass.Instance.itemsDatabase.ItemID(300).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_ActionUmbrella", false);

			// The report carries purchase.PackageName, not the SKU, together with the scaled
			// amount.
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(1*_comission));

			break;
			

			
		// Grants item 504, then clears Open_Action and sets Open_NewPetMenu, so the new-pet menu
		// opens in place of the action panel. It reports 2 * 0.7, about 1.4.
		case ACTION_HUSKEY:
			GlobalClass.Instance.gui.ItemBuyReal(504);
			
			AndroidMessage.Create("Purchase Successful", "You get new pet " + GlobalClass.Instance.itemsDatabase.ItemID(504).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_Action", false);
			
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_NewPetMenu", true);
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));


			break;
		
		
		
		
		// Grants item 1145, clears Open_Action and reports about 0.7, the same amount as the
		// umbrella.
		case ITEM_CHEROCKIE:
			GlobalClass.Instance.gui.ItemBuyReal(1145);

			AndroidMessage.Create("Purchase Successful", "You get item: " + GlobalClass.Instance.itemsDatabase.ItemID(1145).itemName);

			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_Action", false);
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(1*_comission));

			break;



			
			
		// Grants the same item 504 as ACTION_HUSKEY. Instead of opening the new-pet menu, it
		// clears Open_SM_BuyGold and closes all menus, and it reports about 1.4.
		case PET_HUSKEY:
			GlobalClass.Instance.gui.ItemBuyReal(504);
			
			AndroidMessage.Create("Purchase Successful", "You get new pet " + GlobalClass.Instance.itemsDatabase.ItemID(504).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));


			break;
			
			
			
			
			
		// Grants items 1040 to 1042 in order and builds the dialog from their names in the same
		// order. It then clears Open_SM_BuySetGold, closes all menus and reports 4 * 0.7, about
		// 2.8.
		case SET_ITEMS_GANGSTA:
			GlobalClass.Instance.gui.ItemBuyReal(1040);
			GlobalClass.Instance.gui.ItemBuyReal(1041);
			GlobalClass.Instance.gui.ItemBuyReal(1042);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1040).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1041).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1042).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(4*_comission));
				
			break;
			
		// Same three items and menu changes as the full-price set; only the analytics amount
		// drops, to 2 * 0.7, about 1.4.
		case SET_ITEMS_GANGSTA_DIS:
			GlobalClass.Instance.gui.ItemBuyReal(1040);
			GlobalClass.Instance.gui.ItemBuyReal(1041);
			GlobalClass.Instance.gui.ItemBuyReal(1042);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1040).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1041).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1042).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));
			
			break;
			
			
			
			
			
		// Same pattern for items 1020 to 1022 at the full-set amount of about 2.8.
		case SET_ITEMS_DICTATOR:
			GlobalClass.Instance.gui.ItemBuyReal(1020);
			GlobalClass.Instance.gui.ItemBuyReal(1021);
			GlobalClass.Instance.gui.ItemBuyReal(1022);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1020).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1021).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1022).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(4*_comission));
			
			break;
			
			
		// Discounted variant of the 1020 to 1022 set, reporting about 1.4.
		case SET_ITEMS_DICTATOR_DIS:
			GlobalClass.Instance.gui.ItemBuyReal(1020);
			GlobalClass.Instance.gui.ItemBuyReal(1021);
			GlobalClass.Instance.gui.ItemBuyReal(1022);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1020).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1021).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1022).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));
			
			break;
			
			
			
			
		// Grants items 1050 to 1052 and reports about 2.8.
		case SET_ITEMS_DOCTOR:
			GlobalClass.Instance.gui.ItemBuyReal(1050);
			GlobalClass.Instance.gui.ItemBuyReal(1051);
			GlobalClass.Instance.gui.ItemBuyReal(1052);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1050).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1051).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1052).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(4*_comission));
			
			break;
			
			
		// Discounted variant of the 1050 to 1052 set, reporting about 1.4.
		case SET_ITEMS_DOCTOR_DIS:
			GlobalClass.Instance.gui.ItemBuyReal(1050);
			GlobalClass.Instance.gui.ItemBuyReal(1051);
			GlobalClass.Instance.gui.ItemBuyReal(1052);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1050).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1051).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1052).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));
			
			break;
			
			
			
			
		// Grants items 1100 to 1102 and reports about 2.8.
		case SET_ITEMS_HIPPY:
			GlobalClass.Instance.gui.ItemBuyReal(1100);
			GlobalClass.Instance.gui.ItemBuyReal(1101);
			GlobalClass.Instance.gui.ItemBuyReal(1102);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1100).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1101).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1102).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(4*_comission));
			
			break;
			
			
		// Discounted variant of the 1100 to 1102 set, reporting about 1.4.
		case SET_ITEMS_HIPPY_DIS:
			GlobalClass.Instance.gui.ItemBuyReal(1100);
			GlobalClass.Instance.gui.ItemBuyReal(1101);
			GlobalClass.Instance.gui.ItemBuyReal(1102);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1100).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1101).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1102).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));
			
			break;


			
			
		// Grants items 1060 to 1062 and reports about 2.8.
		case SET_ITEMS_MONROE:
			GlobalClass.Instance.gui.ItemBuyReal(1060);
			GlobalClass.Instance.gui.ItemBuyReal(1061);
			GlobalClass.Instance.gui.ItemBuyReal(1062);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1060).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1061).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1062).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(4*_comission));
			
			break;
			
			
		// Discounted variant of the 1060 to 1062 set, reporting about 1.4.
		case SET_ITEMS_MONROE_DIS:
			GlobalClass.Instance.gui.ItemBuyReal(1060);
			GlobalClass.Instance.gui.ItemBuyReal(1061);
			GlobalClass.Instance.gui.ItemBuyReal(1062);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1060).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1061).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1062).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));
			
			break;



			
		// Grants items 1070 to 1072 and reports about 2.8.
		case SET_ITEMS_SIR:
			GlobalClass.Instance.gui.ItemBuyReal(1070);
			GlobalClass.Instance.gui.ItemBuyReal(1071);
			GlobalClass.Instance.gui.ItemBuyReal(1072);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1070).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1071).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1072).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(4*_comission));
			
			break;
			
			
		// Discounted variant of the 1070 to 1072 set, reporting about 1.4.
		case SET_ITEMS_SIR_DIS:
			GlobalClass.Instance.gui.ItemBuyReal(1070);
			GlobalClass.Instance.gui.ItemBuyReal(1071);
			GlobalClass.Instance.gui.ItemBuyReal(1072);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1070).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1071).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1072).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));
			
			break;
			
			
			
			
		// Grants items 1045 to 1047 and reports about 2.8; this set has no discounted case.
		case SET_ITEMS_CYBERRED:
			GlobalClass.Instance.gui.ItemBuyReal(1045);
			GlobalClass.Instance.gui.ItemBuyReal(1046);
			GlobalClass.Instance.gui.ItemBuyReal(1047);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1045).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1046).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1047).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(4*_comission));
			
			break;
			
		// Grants items 1036 to 1038 and reports about 2.8.
		case SET_ITEMS_LEPRECHAUN:
			GlobalClass.Instance.gui.ItemBuyReal(1036);
			GlobalClass.Instance.gui.ItemBuyReal(1037);
			GlobalClass.Instance.gui.ItemBuyReal(1038);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1036).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1037).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1038).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(4*_comission));
			
			break;

		// Grants items 1166 to 1168. Its report of 10 * 0.7, about 7, is the largest of any set.
		case SET_ITEMS_HALLOWEEN:
			GlobalClass.Instance.gui.ItemBuyReal(1166);
			GlobalClass.Instance.gui.ItemBuyReal(1167);
			GlobalClass.Instance.gui.ItemBuyReal(1168);
			AndroidMessage.Create("Purchase Successful", "You get items: " + GlobalClass.Instance.itemsDatabase.ItemID(1166).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1167).itemName + ", " +GlobalClass.Instance.itemsDatabase.ItemID(1168).itemName);
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuySetGold", false);
			GlobalClass.Instance.gui.CloseAllMenu();
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(10*_comission));
			
			break;
			
			
		case PET_PINGUIN:
			
			break;
			
		}
		
	}
	
	/// <summary>
	/// Runs after every successful consume, whether a fresh purchase or the recovery pass in
	/// UpdateStoreData started it. Recovered consumables therefore get the same credit, dialog and
	/// analytics report as new ones. Each case adds a fixed amount to one currency through
	/// UNI_PlayerState, shows a dialog, clears Open_SM_BuyGold and reports a scaled amount. A SKU
	/// with no case, such as any non-consumable, has no effect.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch(purchase.SKU) {
		case PET_COINS_SMALL_20:

			// The credited amount equals the number in the SKU; analytics gets 1 * 0.7, about 0.7.
			UNI_PlayerState.Instance.AddCoins(20, CurrencyType.petcoins);

			AndroidMessage.Create("Purchase Successful", "You get 20 Pet Coins");
			
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);
			
			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(1*_comission));

			break;
			
			
		// Credits 100 pet coins and reports 4 * 0.7, about 2.8.
		case PET_COINS_SMALL_100:

			UNI_PlayerState.Instance.AddCoins(100, CurrencyType.petcoins);

			AndroidMessage.Create("Purchase Successful", "You get 100 Pet Coins");

			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(4*_comission));

			break;
			
			
		// Credits 500 pet coins and reports 20 * 0.7, about 14.
		case PET_COINS_SMALL_500:

			UNI_PlayerState.Instance.AddCoins(500, CurrencyType.petcoins);

			AndroidMessage.Create("Purchase Successful", "You get 500 Pet Coins");

			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(20*_comission));

			break;
			
			
		// Credits 5000 pet coins and reports 100 * 0.7, about 70.
		case PET_COINS_SMALL_5000:

			UNI_PlayerState.Instance.AddCoins(5000, CurrencyType.petcoins);

			AndroidMessage.Create("Purchase Successful", "You get 5000 Pet Coins");

			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(100*_comission));

			break;
			
			

		// Credits the same 100 coins as the full-price pack and reports only 2 * 0.7, about 1.4.
		case PET_COINS_SMALL_100_DIS:

			UNI_PlayerState.Instance.AddCoins(100, CurrencyType.petcoins);
			
			AndroidMessage.Create("Purchase Successful", "You get 100 Pet Coins");

			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));

			break;
			
			
		// Credits the same 500 coins as the full-price pack and reports 10 * 0.7, about 7.
		case PET_COINS_SMALL_500_DIS:

			UNI_PlayerState.Instance.AddCoins(500, CurrencyType.petcoins);

			AndroidMessage.Create("Purchase Successful", "You get 500 Pet Coins");
			
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(10*_comission));

			break;


			
			
		// Uses CurrencyType.acorns instead of petcoins; reports 2 * 0.7, about 1.4.
		case PET_ACORNS_SMALL_20:

			UNI_PlayerState.Instance.AddCoins(20, CurrencyType.acorns);

			AndroidMessage.Create("Purchase Successful", "You get 20 Acorns");

			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(2*_comission));

			break;
			
		// Credits 200 acorns and reports 20 * 0.7, about 14.
		case PET_ACORNS_SMALL_200:

			UNI_PlayerState.Instance.AddCoins(200, CurrencyType.acorns);

			AndroidMessage.Create("Purchase Successful", "You get 200 Acorns");

			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(20*_comission));

			break;
			
			
		// Credits 80 crystals and reports 20 * 0.7, about 14.
		case CRYSTALS_SMALL_80:

			UNI_PlayerState.Instance.AddCoins(80, CurrencyType.crystals);

			AndroidMessage.Create("Purchase Successful", "You get 80 Crystals");

			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(20*_comission));

			break;
			
		// Credits 200 crystals and reports 100 * 0.7, about 70.
		case CRYSTALS_SMALL_200:

			UNI_PlayerState.Instance.AddCoins(200, CurrencyType.crystals);

			AndroidMessage.Create("Purchase Successful", "You get 200 Crystals");

			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_SM_BuyGold", false);

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(100*_comission));

			break;
			

			
			
		// Adds no currency and leaves the bottom-menu bool alone. It shows the dialog, calls
		// PetRevive on the global pet and reports about 70.
		case RESSURECT_PET:
			
			AndroidMessage.Create("Purchase Successful", "You ressurect pet");

			GlobalClass.Instance.pet.PetRevive();

			UnityMyAnalytics.GetMoney(purchase.PackageName, (decimal)(100*_comission));

			break;
		}
	}



	
	/// <summary>
	/// Handler for the purchase event attached in init. On success, result.purchase goes to the
	/// dispatch switch. A response of -1002 or 7 shows its own dialog, while -1005 and any other
	/// failure code show nothing.
	/// </summary>
	private static void OnProductPurchased(BillingResult result) {

		if(result.isSuccess) {
			OnProcessingPurchasedProduct (result.purchase);

		} else if(result.response == -1005) {

		} else if(result.response == -1002) {
			AndroidMessage.Create("Product Purchase Failed", "Try it again later");


			
		} else if(result.response == 7) {
			AndroidMessage.Create("Product Purchase Error", "Application requires a reboot");
			
		} else {

		}
	}
	
	/// <summary>
	/// Handler for the consume event. Success grants the consumable's reward. On failure, a SKU
	/// that the store inventory still lists as purchased is consumed again by UpdateStoreData on a
	/// later successful setup. The response codes map to dialogs as in OnProductPurchased.
	/// </summary>
	private static void OnProductConsumed(BillingResult result) {

		if(result.isSuccess) {
			OnProcessingConsumeProduct (result.purchase);

		} else if(result.response == -1005) {
			
		} else if(result.response == -1002) {
			AndroidMessage.Create("Product Cousume Failed", "Try it again later");



		} else if(result.response == 7) {
			AndroidMessage.Create("Product Cousume Error", "Application requires a reboot");
			
		} else {
			
		}
	}

	
	/// <summary>
	/// Detaches itself before anything else, so a later setup event does not start a second product
	/// fetch. On a failed setup it only detaches; isInited stays false, and nothing here retries.
	/// </summary>
	private static void OnBillingConnected(BillingResult result) {
		
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

		if(result.IsSuccess) {
			// The retrieve handler is attached right before the fetch is requested, and it
			// detaches itself when it runs, so one is attached per successful connect.
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		}
		
	}
	
	/// <summary>
	/// Detaches itself first. On success it runs the recovery pass before setting _isInited, so
	/// isInited being true means recovery has been issued. On failure, isInited stays false.
	/// </summary>
	private static void OnRetrieveProductsFinised(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		if(result.IsSuccess) {
			UpdateStoreData();
			_isInited = true;

		} else {
		}
	}
	
	
	/// <summary>
	/// Reconciles store ownership with local state once product details have loaded. Owned
	/// consumables are consumed, with their rewards following in OnProcessingConsumeProduct. Owned
	/// non-consumables are checked against the local items inventory and granted only when missing.
	/// It reads the client's Inventory, so it is called only after RetrieveProducDetails succeeds.
	/// </summary>
	private static void UpdateStoreData() {

		
		// Every owned consumable is consumed whatever the pet state. Each consume is asynchronous,
		// so coins, acorns and crystals arrive later through the consume event.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_COINS_SMALL_20)) {
			consume(PET_COINS_SMALL_20);
		}
		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_COINS_SMALL_100)) {
			consume(PET_COINS_SMALL_100);
		}
		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_COINS_SMALL_500)) {
			consume(PET_COINS_SMALL_500);
		}
		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_COINS_SMALL_5000)) {
			consume(PET_COINS_SMALL_5000);
		}
		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_COINS_SMALL_100_DIS)) {
			consume(PET_COINS_SMALL_100_DIS);
		}
		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_COINS_SMALL_500_DIS)) {
			consume(PET_COINS_SMALL_500_DIS);
		}
		



		
		// The acorn packs are consumed with the same check.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_ACORNS_SMALL_20)) {
			consume(PET_ACORNS_SMALL_20);
		}
		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_ACORNS_SMALL_200)) {
			consume(PET_ACORNS_SMALL_200);
		}



		// The crystal packs are consumed with the same check.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(CRYSTALS_SMALL_80)) {
			consume(CRYSTALS_SMALL_80);
		}
		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(CRYSTALS_SMALL_200)) {
			consume(CRYSTALS_SMALL_200);
		}
		
		
		
		
		// An owned revive is consumed as well, so PetRevive runs when that consume completes.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(RESSURECT_PET)) {
			consume(RESSURECT_PET);
		}




		// Non-consumable recovery runs only when petAge is non-zero. With petAge 0, every owned
		// item and set is skipped on this pass.
		if(GlobalClass.Instance.pet.petAge!=0){
		
		// Grants pet item 504 only if the local inventory lacks it, so a later recovery pass does
		// not grant it again. It then opens the new-pet menu.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_HUSKEY)
		   && !GlobalClass.Instance.itemsInventory.FindItem(504)) {
			GlobalClass.Instance.gui.ItemBuyReal(504);
			AndroidMessage.Create("Purchase Recover", "You get pet " + GlobalClass.Instance.itemsDatabase.ItemID(504).itemName);
				
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_NewPetMenu", true);
			
			// A tutorial manager may not exist, hence the null check. Recovering a purchase ends
			// the tutorial if one is running.
			if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
		}
		
		// Recovers item 300 under the same missing-from-inventory rule, then ends the tutorial and
		// closes all menus.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(ITEM_UMBRELLA)
		   && !GlobalClass.Instance.itemsInventory.FindItem(300)) {
			GlobalClass.Instance.gui.ItemBuyReal(300);
			AndroidMessage.Create("Purchase Recover", "You get item " + GlobalClass.Instance.itemsDatabase.ItemID(300).itemName);

			if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
			
			GlobalClass.Instance.gui.CloseAllMenu();
		}
		
		// Checks the same item 504 as the PET_HUSKEY block above. Whether it grants again when
		// both SKUs are owned depends on FindItem already seeing the grant made just above.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(ACTION_HUSKEY)
		   && !GlobalClass.Instance.itemsInventory.FindItem(504)) {
			GlobalClass.Instance.gui.ItemBuyReal(504);
			AndroidMessage.Create("Purchase Recover", "You get pet " + GlobalClass.Instance.itemsDatabase.ItemID(504).itemName);
			
			GlobalClass.Instance.gui.cr_BottomMenu_controller.SetBool("Open_NewPetMenu", true);
			
			if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
			
		}
		
		// Recovers item 1145 under the same rule as the umbrella.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(ITEM_CHEROCKIE)
		   && !GlobalClass.Instance.itemsInventory.FindItem(1145)) {
			GlobalClass.Instance.gui.ItemBuyReal(1145);
			AndroidMessage.Create("Purchase Recover", "You get item " + GlobalClass.Instance.itemsDatabase.ItemID(1145).itemName);

			if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
			
			GlobalClass.Instance.gui.CloseAllMenu();
		}
			

		

			
			
			
			
			
			
			
			
			
			
		// A set counts as owned locally only when all three of its items are present. If any one
		// is missing, all three are passed to ItemBuyReal again, followed by the dialog, tutorial
		// end and menu close.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_GANGSTA)){
			
			// All three items present: nothing to recover, so this branch is empty.
			if(GlobalClass.Instance.itemsInventory.FindItem(1040)
			   && GlobalClass.Instance.itemsInventory.FindItem(1041)
			   && GlobalClass.Instance.itemsInventory.FindItem(1042))
			{
			
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1040);
				GlobalClass.Instance.gui.ItemBuyReal(1041);
				GlobalClass.Instance.gui.ItemBuyReal(1042);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1040).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1041).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1042).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}

		}
		
		
		
		// The discounted SKU checks the same three items. If both the full and the discounted SKU
		// are owned, the second check finds the items the first granted, as far as FindItem
		// reflects that grant.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_GANGSTA_DIS)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1040)
			   && GlobalClass.Instance.itemsInventory.FindItem(1041)
			   && GlobalClass.Instance.itemsInventory.FindItem(1042))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1040);
				GlobalClass.Instance.gui.ItemBuyReal(1041);
				GlobalClass.Instance.gui.ItemBuyReal(1042);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1040).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1041).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1042).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}
		
		
		
		
		
		
		
		// The same all-three check for items 1020 to 1022.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_DICTATOR)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1020)
			   && GlobalClass.Instance.itemsInventory.FindItem(1021)
			   && GlobalClass.Instance.itemsInventory.FindItem(1022))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1020);
				GlobalClass.Instance.gui.ItemBuyReal(1021);
				GlobalClass.Instance.gui.ItemBuyReal(1022);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1020).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1021).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1022).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}
		

		
		// Discounted variant, checking the same items 1020 to 1022.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_DICTATOR_DIS)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1020)
			   && GlobalClass.Instance.itemsInventory.FindItem(1021)
			   && GlobalClass.Instance.itemsInventory.FindItem(1022))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1020);
				GlobalClass.Instance.gui.ItemBuyReal(1021);
				GlobalClass.Instance.gui.ItemBuyReal(1022);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1020).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1021).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1022).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}




		
		
		// The same all-three check for items 1050 to 1052.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_DOCTOR)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1050)
			   && GlobalClass.Instance.itemsInventory.FindItem(1051)
			   && GlobalClass.Instance.itemsInventory.FindItem(1052))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1050);
				GlobalClass.Instance.gui.ItemBuyReal(1051);
				GlobalClass.Instance.gui.ItemBuyReal(1052);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1050).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1051).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1052).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}
		
		
		// Discounted variant, checking the same items 1050 to 1052.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_DOCTOR_DIS)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1050)
			   && GlobalClass.Instance.itemsInventory.FindItem(1051)
			   && GlobalClass.Instance.itemsInventory.FindItem(1052))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1050);
				GlobalClass.Instance.gui.ItemBuyReal(1051);
				GlobalClass.Instance.gui.ItemBuyReal(1052);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1050).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1051).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1052).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}




		// The same all-three check for items 1100 to 1102.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_HIPPY)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1100)
			   && GlobalClass.Instance.itemsInventory.FindItem(1101)
			   && GlobalClass.Instance.itemsInventory.FindItem(1102))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1100);
				GlobalClass.Instance.gui.ItemBuyReal(1101);
				GlobalClass.Instance.gui.ItemBuyReal(1102);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1100).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1101).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1102).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}
		
		
		// Discounted variant, checking the same items 1100 to 1102.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_HIPPY_DIS)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1100)
			   && GlobalClass.Instance.itemsInventory.FindItem(1101)
			   && GlobalClass.Instance.itemsInventory.FindItem(1102))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1100);
				GlobalClass.Instance.gui.ItemBuyReal(1101);
				GlobalClass.Instance.gui.ItemBuyReal(1102);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1100).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1101).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1102).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}



				// The same all-three check for items 1060 to 1062.
				if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_MONROE)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1060)
			   && GlobalClass.Instance.itemsInventory.FindItem(1061)
			   && GlobalClass.Instance.itemsInventory.FindItem(1062))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1060);
				GlobalClass.Instance.gui.ItemBuyReal(1061);
				GlobalClass.Instance.gui.ItemBuyReal(1062);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1060).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1061).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1062).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}
		
		
		// Discounted variant, checking the same items 1060 to 1062.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_MONROE_DIS)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1060)
			   && GlobalClass.Instance.itemsInventory.FindItem(1061)
			   && GlobalClass.Instance.itemsInventory.FindItem(1062))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1060);
				GlobalClass.Instance.gui.ItemBuyReal(1061);
				GlobalClass.Instance.gui.ItemBuyReal(1062);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1060).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1061).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1062).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}



						// The same all-three check for items 1070 to 1072.
						if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_SIR)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1070)
			   && GlobalClass.Instance.itemsInventory.FindItem(1071)
			   && GlobalClass.Instance.itemsInventory.FindItem(1072))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1070);
				GlobalClass.Instance.gui.ItemBuyReal(1071);
				GlobalClass.Instance.gui.ItemBuyReal(1072);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1070).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1071).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1072).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}
		
		
		// Discounted variant, checking the same items 1070 to 1072.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_SIR_DIS)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1070)
			   && GlobalClass.Instance.itemsInventory.FindItem(1071)
			   && GlobalClass.Instance.itemsInventory.FindItem(1072))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1070);
				GlobalClass.Instance.gui.ItemBuyReal(1071);
				GlobalClass.Instance.gui.ItemBuyReal(1072);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1070).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1071).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1072).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}





		// The same all-three check for items 1045 to 1047; this set has no discounted SKU to
		// check.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_CYBERRED)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1045)
			   && GlobalClass.Instance.itemsInventory.FindItem(1046)
			   && GlobalClass.Instance.itemsInventory.FindItem(1047))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1045);
				GlobalClass.Instance.gui.ItemBuyReal(1046);
				GlobalClass.Instance.gui.ItemBuyReal(1047);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1045).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1046).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1047).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}

		




		// The same all-three check for items 1036 to 1038.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_LEPRECHAUN)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1036)
			   && GlobalClass.Instance.itemsInventory.FindItem(1037)
			   && GlobalClass.Instance.itemsInventory.FindItem(1038))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1036);
				GlobalClass.Instance.gui.ItemBuyReal(1037);
				GlobalClass.Instance.gui.ItemBuyReal(1038);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1036).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1037).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1038).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}


		// The same all-three check for items 1166 to 1168, the last set recovered in this pass.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SET_ITEMS_HALLOWEEN)){
			
			if(GlobalClass.Instance.itemsInventory.FindItem(1166)
			   && GlobalClass.Instance.itemsInventory.FindItem(1167)
			   && GlobalClass.Instance.itemsInventory.FindItem(1168))
			{
				
			}
			
			else
			{
				GlobalClass.Instance.gui.ItemBuyReal(1166);
				GlobalClass.Instance.gui.ItemBuyReal(1167);
				GlobalClass.Instance.gui.ItemBuyReal(1168);
				AndroidMessage.Create("Purchase Recover", "You get items: "
				                      + GlobalClass.Instance.itemsDatabase.ItemID(1166).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1167).itemName + ", "
				                      +GlobalClass.Instance.itemsDatabase.ItemID(1168).itemName);
				
				if(Tutorial_Manager.Instance != null) Tutorial_Manager.Instance.EndTutorial();
				
				GlobalClass.Instance.gui.CloseAllMenu();
			}
			
		}

		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(PET_PINGUIN)
		   && !GlobalClass.Instance.itemsInventory.FindItem(504)) {
			
		}
		}

		
	}
}

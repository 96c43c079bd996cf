using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// The game's events, sent through the engine's analytics.
/// </summary>
public class UnityMyAnalytics {
	static UnityMyAnalytics instance;

	public static UnityMyAnalytics Instance {
		get {
			if (instance == null) instance = new UnityMyAnalytics();
			return instance;
		}
	}

	public void ToScene (string _from, string _to) {
		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add(_from, _to);
		Analytics.CustomEvent("ToScene", args);
	}

	public static void GetMoney (string _product, decimal _amount) {
		Dictionary<string, object> args = new Dictionary<string, object>();
		args.Add("product", _product);
		args.Add("amount", _amount);
		Analytics.CustomEvent("GetMoney", args);
	}
}

using UnityEngine;

public static class UNI_Utility {

	public static void UnloadUnusedAssets () {
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Whether the device reaches a network, as the engine reports it; no host is called.
	/// </summary>
	public static bool CheckForInternetConnection () {
		return Application.internetReachability != Application.NetworkReachability.NotReachable;
	}
}

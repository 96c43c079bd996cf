/*
 * Keeps the last-awoken instance, and Save writes pending PlayerPrefs to storage.
 */
using UnityEngine;

public class IdleClicker_Manager : MonoBehaviour {
	public static IdleClicker_Manager Instance;

	void Awake () {
		Instance = this;
	}

	public void Save () {
		PlayerPrefs.Save();
	}
}

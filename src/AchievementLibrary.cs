using UnityEngine;

/// <summary>
/// The achievements' progress, saved as achievement_TYPE.
/// </summary>
public class AchievementLibrary : MonoBehaviour {
	public static AchievementLibrary Instance;

	void Awake () {
		Instance = this;
	}

	public void SetProgress (AchievementType _type, int _amount) {
		PlayerPrefs.SetInt("achievement_" + _type, PlayerPrefs.GetInt("achievement_" + _type) + _amount);
	}
}

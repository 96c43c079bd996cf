using UnityEngine;

/// <summary>
/// The menu that unlocks a level; source is the level button that opened it.
/// </summary>
public class Forest_UI_UpgradeMenu : MonoBehaviour {
    public static Forest_UI_UpgradeMenu Instance;
    public Forest_UI_LevelButton source;

    void Awake() {
        Instance = this;
    }
}

/*
 * Shares the forest screen's UI references through a static Instance, set in Awake, so it stays
 * null until then; LevelChange only stores the level, and UpgradeMenu only shows its menu.
 */
using UnityEngine;

/// <summary>
/// The forest's menus and atlases, and the level chosen.
/// </summary>
public class Forest_UI_Manager : MonoBehaviour {
    public static Forest_UI_Manager Instance;

    public UIAtlas iconsAtlas;
    public UIAtlas iconsCollectionAtlas;
    public UIAtlas interfaceAtlas;
    public GameObject cr_TravelMenu;
    public GameObject cr_UpgradeMenu;
    public int level;

    void Awake() {
        Instance = this;
    }

    public void LevelChange(int _level) {
        level = _level;
    }

    public void UpgradeMenu() {
        cr_UpgradeMenu.SetActive(true);
    }
}

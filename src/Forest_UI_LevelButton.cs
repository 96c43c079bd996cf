/*
 * Acts as one level entry whose open or locked state comes from the highest level saved in
 * PlayerPrefs. A tap on an open level makes it the only selected one and switches to that level. A
 * tap on a locked level opens the upgrade menu with this button as its source.
 */
using UnityEngine;

public class Forest_UI_LevelButton : MonoBehaviour {
    public int level = 1;
    public string icon = string.Empty;
    public string name = string.Empty;
    public string discription = string.Empty;
    public int unlock_cost;
    public GameObject _select;
    public GameObject _lock;
    public bool select;
    public LevelButtonState state = LevelButtonState.close;
    // Use this for initialization
    void Start() {
        CheckState();
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Re-reads the saved state first, so a level unlocked since the last refresh loses its lock
    /// icon.
    /// </summary>
    public void UpdateWidget() {
        CheckState();
        if (state == LevelButtonState.open) {
            _lock.SetActive(false);
        } else {
            _lock.SetActive(true);
        }

        if (select) {
            _select.SetActive(true);
        } else {
            _select.SetActive(false);
        }
    }

    public void Action() {
        CheckState();
        if (state == LevelButtonState.open) {
            if (Forest_UI_Manager.Instance != null) {
                Forest_UI_Manager.Instance.cr_TravelMenu.GetComponent<Forest_UI_TravelMenu>().DeselectAll();
                select = true;
                Forest_UI_Manager.Instance.LevelChange(level);
                _select.SetActive(true);
                if (Forest_UI_UpgradeMenu.Instance != null) {
                    Forest_UI_UpgradeMenu.Instance.source = this;
                }
            }
        } else {
            if (Forest_UI_Manager.Instance != null) {
                if (Forest_UI_UpgradeMenu.Instance != null) {
                    Forest_UI_UpgradeMenu.Instance.source = this;
                }
                Forest_UI_Manager.Instance.UpgradeMenu();
            }
        }
        UpdateWidget();
    }

    void CheckState() {
        // With nothing saved the maximum is 0, so even level 1 stays closed; with 3 saved, levels
        // 1 to 3 are open and level 4 is closed.
        int max_level = PlayerPrefs.GetInt("forest_hamster_level_max", 0);
        if (level <= max_level) {
            state = LevelButtonState.open;
        } else {
            state = LevelButtonState.close;
        }
    }
}

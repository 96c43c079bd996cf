using UnityEngine;

public class Forest_UI_TravelMenu : MonoBehaviour {

    /// <summary>
    /// Every level button under this menu is deselected and redrawn.
    /// </summary>
    public void DeselectAll() {
        foreach (Forest_UI_LevelButton button in GetComponentsInChildren<Forest_UI_LevelButton>()) {
            button.select = false;
            button.UpdateWidget();
        }
    }
}

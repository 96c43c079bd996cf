/*
 * Shows the progress of a running heal each frame, in the same way as the travel panel. Both bars
 * take the healed fraction, the label counts down the seconds left, and the petcoin cost to finish
 * now decides the buttons, with fastHealing forcing the single-button layout.
 */
using UnityEngine;

public class Forest_UI_HealingMenu : MonoBehaviour {
    public UNI_GUI_ProgressBar bar;
    public UNI_GUI_ProgressBar hp_bar;
    public UILabel time;
    public UILabel cost;
    public GameObject btn_ok;
    public GameObject btn_finishnow;
    public GameObject btn_big_ok;

    void Update() {
        // For example, healingTime 120 and _healingEndTime 30 give (120-30)/120 = 0.75, which the
        // clamp keeps within 0..1.
        float val = (Forest_Game_Manager.Instance.healingTime - Forest_Game_Manager.Instance._healingEndTime) / Forest_Game_Manager.Instance.healingTime;
        if (val < 0)
            val = 0;
        if (val > 1)
            val = 1;
        bar.value = val;
        hp_bar.value = val;

        int timel = (int)Forest_Game_Manager.Instance._healingEndTime;
        int h = timel / 3600;
        int timel_h = timel % 3600;
        int m = timel_h / 60;
        int s = timel_h % 60;

        if (timel <= 59) {
            time.text = s.ToString() + " sec.";
        } else if (timel > 59 && timel < 3600) {
            time.text = m.ToString() + " min. " + s.ToString() + " sec.";
        } else {
            time.text = h.ToString() + " h. " + m.ToString() + " min. " + s.ToString() + " sec.";
        }

        // At zero or fewer seconds the label reads Finish, replacing whatever the branches above
        // wrote, including any negative second count.
        if (timel <= 0) {
            time.text = "Finish";
        }

        cost.text = Forest_Game_Manager.Instance.total_healCost.ToString();

        if (Forest_Game_Manager.Instance.total_healCost <= UNI_PlayerState.Instance.petcoins) {
            btn_ok.SetActive(true);
            btn_finishnow.SetActive(true);
            btn_big_ok.SetActive(false);
        } else {
            btn_ok.SetActive(false);
            btn_finishnow.SetActive(false);
            btn_big_ok.SetActive(true);
        }

        // This check runs last, so it overrides the cost-based layout set above.
        if (Forest_Game_Manager.Instance.fastHealing) {
            btn_ok.SetActive(false);
            btn_finishnow.SetActive(false);
            btn_big_ok.SetActive(true);
        }

    }
}

/*
 * Shows the progress of a timed travel each frame: a bar filled by the elapsed fraction, a
 * countdown label, the cost to finish early, and which buttons to offer, based on whether the
 * player's petcoins cover that cost or fast travel is already on.
 */
using UnityEngine;

public class Forest_UI_AwaylMenu : MonoBehaviour {
    public UNI_GUI_ProgressBar bar;
    public UILabel time;
    public UILabel cost;
    public GameObject btn_ok;
    public GameObject btn_finishnow;
    public GameObject btn_big_ok;

    void Update() {
        // _travelEndTime is used as seconds left, so travelTime 600 with 150 left gives
        // (600-150)/600 = 0.75; the clamp keeps the bar within 0..1.
        float val = (Forest_Game_Manager.Instance.travelTime - Forest_Game_Manager.Instance._travelEndTime) / Forest_Game_Manager.Instance.travelTime;
        if (val < 0)
            val = 0;
        if (val > 1)
            val = 1;
        bar.value = val;

        // The cast drops the fraction, so 59.9 counts as 59; 3725 gives h=1, m=2, s=5 and the
        // label "1 h. 2 min. 5 sec.".
        int timel = (int)Forest_Game_Manager.Instance._travelEndTime;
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

        if (timel <= 0) {
            time.text = "Finish";
        }

        cost.text = Forest_Game_Manager.Instance.total_fastCost.ToString();

        if (Forest_Game_Manager.Instance.total_fastCost <= UNI_PlayerState.Instance.petcoins) {
            btn_ok.SetActive(true);
            btn_finishnow.SetActive(true);
            btn_big_ok.SetActive(false);
        } else {
            btn_ok.SetActive(false);
            btn_finishnow.SetActive(false);
            btn_big_ok.SetActive(true);
        }

        if (Forest_Game_Manager.Instance.fastTravel) {
            btn_ok.SetActive(false);
            btn_finishnow.SetActive(false);
            btn_big_ok.SetActive(true);

        }
    }
}

using UnityEngine;

/// <summary>
/// The forest's trip and healing: their lengths, the seconds left (counting down as frames pass,
/// never below 0) and the costs to finish now.
/// </summary>
public class Forest_Game_Manager : MonoBehaviour {
    public static Forest_Game_Manager Instance;

    public int travelTime;
    public float _travelEndTime;
    public int total_fastCost;
    public bool fastTravel;

    public int healingTime;
    public float _healingEndTime;
    public int total_healCost;
    public bool fastHealing;

    void Awake() {
        Instance = this;
    }

    void Update() {
        _travelEndTime = Mathf.Max(0f, _travelEndTime - Time.deltaTime);
        _healingEndTime = Mathf.Max(0f, _healingEndTime - Time.deltaTime);
    }
}

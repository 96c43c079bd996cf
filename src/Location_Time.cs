using UnityEngine;
using System;

/// <summary>
/// A location's time of day, by the same hours as GlobalClass, taken again when the hour changes.
/// </summary>
public class Location_Time : MonoBehaviour {
    public static Location_Time Instance;
    public TimesofDay currentToD;
    int hour = -1;

    void Awake() {
        Instance = this;
        Update();
    }

    void Update() {
        if (DateTime.Now.Hour != hour) {
            hour = DateTime.Now.Hour;
            currentToD = GlobalClass.ToD(hour);
        }
    }
}

using UnityEngine;

/// <summary>
/// A bar showing a value from 0 to 1 by the width of its foreground.
/// </summary>
public class UNI_GUI_ProgressBar : MonoBehaviour {
	public Transform foreground;
	float _value;

	public float value {
		get { return _value; }
		set {
			_value = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (foreground != null) {
				foreground.localScale = new Vector3(_value, 1f, 1f);
			}
		}
	}
}

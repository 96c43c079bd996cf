using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pet's speech bubbles: one object per ComicsType, named as the type. One shows at a time.
/// </summary>
public class Comics_Manager : MonoBehaviour {
	public List<GameObject> bubbles = new List<GameObject>();
	public ComicsType current = ComicsType.none;
	float _time;

	GlobalClass gv;

	void Awake () {
		gv = GameObject.Find ("GlobalClass").GetComponent<GlobalClass>();
		if (gv != null) {
			gv.comics = this;
		}
	}

	void Update () {
		if (_time > 0f) {
			_time -= Time.deltaTime;
			if (_time <= 0f) {
				ResetAllEmo();
			}
		}
	}

	public void ResetAllEmo () {
		foreach (GameObject bubble in bubbles) {
			bubble.SetActive(false);
		}
		current = ComicsType.none;
		_time = 0f;
	}

	public void ComicsCreateEmo (ComicsType _type) {
		ComicsCreateEmo(_type, true, 5f);
	}

	/// <summary>
	/// Shows the bubble of _type; with _hide it goes again after _seconds. None shows nothing.
	/// </summary>
	public void ComicsCreateEmo (ComicsType _type, bool _hide, float _seconds) {
		ResetAllEmo();
		current = _type;
		foreach (GameObject bubble in bubbles) {
			if (bubble.name == _type.ToString()) {
				bubble.SetActive(true);
			}
		}
		if (_hide) {
			_time = _seconds;
		}
	}
}

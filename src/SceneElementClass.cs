using UnityEngine;

public class SceneElementClass : MonoBehaviour {
	public bool tachible = true;
}

using UnityEngine;

/// <summary>
/// The tutorial's progress: its stage goes up by 100 a step.
/// </summary>
public class Tutorial_Manager : MonoBehaviour {
	public static Tutorial_Manager Instance;
	public bool complete;
	public int stage;

	void Awake () {
		Instance = this;
	}

	public void NextStage () {
		stage += 100;
	}

	public void EndTutorial () {
		complete = true;
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The farm's workers: each works its time down as frames pass, then has finished.
/// </summary>
public class FarmCraftManager : MonoBehaviour {
	public static FarmCraftManager Instance;
	public List<FarmWorker> items = new List<FarmWorker>();

	void Awake () {
		Instance = this;
	}

	void Update () {
		foreach (FarmWorker worker in items) {
			if (worker.state != WorkerState.finish) {
				worker.time -= Time.deltaTime;
				if (worker.time <= 0f) {
					worker.time = 0f;
					worker.state = WorkerState.finish;
				}
			}
		}
	}
}

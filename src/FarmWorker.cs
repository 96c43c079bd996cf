using System;

[Serializable]
public class FarmWorker {
	public WorkerState state;
	/// <summary>Seconds of work left.</summary>
	public float time;
}

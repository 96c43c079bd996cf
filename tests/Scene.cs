using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Every test starts from an empty scene with in-memory prefs and a fixed seed.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        Random.InitState(7);
    }

    protected static void Frames(int n, float seconds = 0.1f) { Host.Step(n, seconds); }
}

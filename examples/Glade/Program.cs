// The start: does the engine's part for the glade scene. Arguments: the frames to run, the
// seconds per frame, then the user's taps to deliver after the first frame, one a frame: "ok"
// (the picker's OK) or "pet" (a tap on the pet). PlayerPrefs persist in glade.prefs (or $GLADE_PREFS).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 60;
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 1f / 30f;
        Host.Reset();
        Host.PrefsFile = Environment.GetEnvironmentVariable("GLADE_PREFS") ?? "glade.prefs";
        GladeScene scene = GladeScene.Build();
        Host.Step(1, seconds);
        for (int i = 2; i < args.Length; i++)
        {
            if (args[i] == "ok") scene.PressOk();
            else if (args[i] == "pet") scene.gv.pet.TapOnPet();
            else
            {
                Console.Error.WriteLine("unknown tap: " + args[i] + " (ok or pet)");
                return 2;
            }
            Host.Step(1, seconds);
        }
        Host.Step(frames - 1 - (args.Length > 2 ? args.Length - 2 : 0), seconds);
        Console.WriteLine(scene.Describe());
        Host.Quit();
        return 0;
    }
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scene that example/ builds, as the host does.
static class Play
{
    public static StringWriter output;

    // A fresh scene 0, prefs cleared, no lock left from another test.
    public static void fresh(int width = 1136, int height = 640, bool test = false)
    {
        PlayerPrefs.DeleteAll();
        Game.levelNo = 0;
        Screen.width = width;
        Screen.height = height;
        Console.SetOut(output = new StringWriter());
        Scene.start(test);
        InputManager.lockScreen(0);
        Engine.Tick();
    }
    public static void wait(float seconds)
    {
        for (int i = Engine.stepsFor(seconds); i > 0; i--)
            Engine.Tick();
    }
    public static GameObject at(string path) { return Scene.find(path); }
    public static void click(string path) { InputManager.instance.onClick(at(path)); }
}

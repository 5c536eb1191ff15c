/*
 * Resets and drives the game scene for tests. fresh and level rebuild the state; wait, click and
 * touch move it forward by whole Engine ticks; console output is captured so tests can read what
 * the game printed.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scene that example/ builds, as the host does.
static class Play
{
    static StringWriter output;
    public static string printed => output.ToString();

    // A fresh scene 0, prefs cleared, no touch or lock left from another test.
    public static void fresh(int width = 1136, int height = 640, bool test = false)
    {
        PlayerPrefs.DeleteAll();
        Game.levelNo = 0;
        (Screen.width, Screen.height) = (width, height);
        Input.touches = new Touch[0];
        // Each fresh installs a new writer, so printed holds only what came after it.
        Console.SetOut(output = new StringWriter());
        Scene.start(test);
        InputManager.lockScreen(0);
        Engine.Tick();
    }
    public static void level(int n)
    {
        fresh();
        Game.levelNo = n;
        Game.instance.loadLevel(0);
        Engine.Tick();
    }
    public static void wait(float seconds)
    {
        // Seconds become whole ticks through stepsFor, so a time is rounded as stepsFor rounds it.
        for (int i = Engine.stepsFor(seconds); i > 0; i--)
            Engine.Tick();
    }
    public static GameObject at(string path) => Scene.find(path);
    public static GameObject obj(string name) => Game.instance.player.getLevelObj(name);
    public static string sound(int source = 0) => Sound.instance.auSources[source].clip.name;
    public static void click(string path)
    {
        InputManager.instance.onClick(at(path));
        Engine.Tick();
    }
    public static void touch(TouchPhase phase, float x, float y)
    {
        // deltaPosition equals position, so x and y also act as the drag amount. A Moved touch is
        // also sent as a drag on bt_l1.
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(x, y) } };
        if (phase == TouchPhase.Moved)
            InputManager.instance.onDrag(obj("bt_l1"));
        Engine.Tick();
        // Clearing the touches after the tick keeps this touch out of later ticks.
        Input.touches = new Touch[0];
    }
}

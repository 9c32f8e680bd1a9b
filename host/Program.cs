// The start: does the Unity player's part for the game's scripts. It builds the scenes, loads the
// game's configuration and runs frames at a fixed step from typed input, one step a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float FrameStep = 0.02f;

    public static void Main()
    {
        bool quit = false;
        Application.logMessageReceived += (message, stackTrace, type) => Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
        Application.quitting += () => quit = true;
        Start();
        var shown = new Dictionary<string, string>();
        while (true)
        {
            var screen = Screen();
            foreach (var entry in screen.Where(entry => !shown.TryGetValue(entry.Key, out string before) || before != entry.Value))
                Console.WriteLine($"  {entry.Key}: {entry.Value}");
            foreach (string gone in shown.Keys.Except(screen.Keys))
                Console.WriteLine($"  {gone}: -");
            shown = screen;
            string line = quit ? null : Console.ReadLine();
            if (line == null)
                return;
            Console.WriteLine("> " + line);
            Step(line);
        }
    }

    public static void Start()
    {
        Scenes.Register(Scenes.LoadConfig());
        SceneManager.LoadScene("Main", LoadSceneMode.Single);
        Step("1");
    }

    /// <summary>
    /// A step: the buttons, keys and axes (Name=value) to hold, and for how many seconds; one frame when none.
    /// </summary>
    public static void Step(string line)
    {
        var held = new Dictionary<string, float>();
        float seconds = 0f;
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = word.Split('=');
            if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
                seconds = number;
            else
                held[parts[0]] = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1f;
        }
        Input.Hold(held);
        for (int frame = Math.Max(1, (int)Math.Round(seconds / FrameStep)); frame > 0; frame--)
            Engine.Frame(FrameStep);
    }

    /// <summary>
    /// What is on screen: each visible text and portrait, the light, and where the player, the camera and the characters are.
    /// </summary>
    public static Dictionary<string, string> Screen()
    {
        var screen = new Dictionary<string, string>();
        Scenes.Shown.RemoveAll(component => !component);
        foreach (var component in Scenes.Shown.Where(component => Visible(component.transform)))
        {
            string value = component switch
            {
                Text text => text.text == "" ? null : $"\"{text.text}\" {text.color}",
                Image image => image.sprite ? image.sprite.name : "blank",
                Light light => $"intensity {light.intensity:F2}",
                _ => component.transform.position.ToString(),
            };
            if (value != null)
                screen[component.gameObject.name] = value;
        }
        return screen;
    }

    static bool Visible(Transform transform)
    {
        for (; transform != null; transform = transform.parent)
        {
            if (!transform.gameObject.activeSelf || transform.localScale.Equals(Vector3.zero) || transform.GetComponent<CanvasGroup>() is { alpha: 0f })
                return false;
        }
        return true;
    }
}

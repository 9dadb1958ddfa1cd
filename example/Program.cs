// Does the engine's part for the scripts: makes the scene's camera and ModeSwitcher, turns the
// typed commands into input, runs frames through the UnityEngine stand-in, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

new Host().Run(Console.In, Console.Out);

public class Host
{
    /// <summary>
    /// The scene's ModeSwitcher. ScreenText reads its current mode from here.
    /// </summary>
    private ModeSwitcher start;

    public Host()
    {
        // The engine keeps its scene in static lists, so clearing them first leaves only the
        // objects made here. With a 1600 by 900 screen and the camera's size of 5, the view spans
        // 5 * 1600 / 900 ≈ 8.889 units on each side of the camera horizontally.
        Engine.Clear();
        Screen.width = 1600;
        Screen.height = 900;
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);
        start = new GameObject("Start").AddComponent<ModeSwitcher>();
        // This first frame runs the scripts' Start methods. Among them is ModeSwitcher.Start,
        // which sets the mode that ScreenText prints.
        Engine.Frame();
    }

    public void Run(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // A line of "print" with spaces around it still prints the screen. Any other line goes
            // to Execute.
            if (line.Trim() == "print")
            {
                output.Write(ScreenText());
            }
            else if (!Execute(line))
            {
                output.WriteLine($"can't read: {line}");
            }
        }
        output.Write(ScreenText());
    }

    /// <summary>
    /// key K, hold K N, click X Y, drag X1 Y1 X2 Y2; false when the line is none of them.
    /// </summary>
    public bool Execute(string line)
    {
        // A blank line gives no words. It counts as read and runs no frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        KeyCode key = default;
        // Enum.TryParse also takes numbers, which IsDefined then checks against the KeyCode
        // values. For example, "key 3" presses Alpha3, the key whose value is 3.
        bool isKey = words.Length > 1 && Enum.TryParse(words[1], out key) && Enum.IsDefined(key);
        int frames;
        float[] numbers = new float[words.Length - 1];
        // Invariant culture means "1.5" always reads as one and a half, whatever the system's
        // locale.
        bool areNumbers = Enumerable.Range(1, numbers.Length).All(i => float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i - 1]));
        if (words[0] == "key" && words.Length == 2 && isKey)
        {
            Hold(key, 1);
        }
        else if (words[0] == "hold" && words.Length == 3 && isKey && int.TryParse(words[2], out frames))
        {
            Hold(key, frames);
        }
        else if (words[0] == "click" && words.Length == 3 && areNumbers)
        {
            Press(numbers[0], numbers[1], numbers[0], numbers[1], 0);
        }
        else if (words[0] == "drag" && words.Length == 5 && areNumbers)
        {
            Press(numbers[0], numbers[1], numbers[2], numbers[3], 5);
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The key is held for the given number of frames, so GetKeyDown is true only in the first of
    /// them. One extra frame then releases it. A count of zero or less runs only the release frame.
    /// The cursor stays where it was, with the button up.
    /// </summary>
    private void Hold(KeyCode key, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.SetInput(new[] { key }, false, Input.mousePosition);
            Engine.Frame();
        }
        Engine.SetInput(new KeyCode[0], false, Input.mousePosition);
        Engine.Frame();
    }

    // The left button held from (x1, y1) to (x2, y2) over steps frames after the first, then released.
    private void Press(float x1, float y1, float x2, float y2, int steps)
    {
        // Runs steps + 1 frames with the button down. For a drag, steps is 5, so t runs 0, 0.2, up
        // to 1. From (0, 0) to (100, 50), the second frame has the cursor at (20, 10). For a
        // click, steps is 0, which gives t = 1 and a single frame at the point.
        for (int i = 0; i <= steps; i++)
        {
            float t = steps == 0 ? 1f : (float)i / steps;
            Engine.SetInput(new KeyCode[0], true, new Vector3(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, 0f));
            Engine.Frame();
        }
        Engine.SetInput(new KeyCode[0], false, new Vector3(x2, y2, 0f));
        Engine.Frame();
    }

    /// <summary>
    /// The mode, the camera, then each point and each line with what defines it.
    /// </summary>
    public string ScreenText()
    {
        StringBuilder text = new StringBuilder();
        Camera camera = Camera.main;
        text.AppendLine($"mode {start.mode.GetType().Name}");
        text.AppendLine(FormattableString.Invariant($"camera ({camera.transform.position.x:F3}, {camera.transform.position.y:F3}) size {camera.orthographicSize:F3}"));
        foreach (string container in new[] { "Containers/Point", "Containers/LineRenderer" })
        {
            // Points are listed before lines, each in the order of its container's children.
            Transform parent = GameObject.Find(container).transform;
            for (int i = 0; i < parent.childCount; i++)
            {
                GameObject figure = parent.GetChild(i).gameObject;
                WhatIsThat whatIsThat = figure.GetComponent<WhatIsThat>();
                List<string> words = new List<string> { whatIsThat.what.ToString() };
                // Only points show whether they may be dragged.
                if (whatIsThat.what == GetObjectType.point)
                {
                    words.Add(whatIsThat.canMove.ToString());
                }
                words.AddRange(whatIsThat.standardPoints.Select(p => p.ToString("F3", CultureInfo.InvariantCulture)));
                Transform select = figure.transform.Find("Select");
                // Figures without a Select child are never marked as selected.
                if (select != null && select.GetComponent<SpriteRenderer>().enabled)
                {
                    words.Add("selected");
                }
                LineRenderer lineRenderer = figure.GetComponent<LineRenderer>();
                if (lineRenderer != null)
                {
                    words.Add($"positions {lineRenderer.positionCount}");
                }
                text.AppendLine(string.Join(" ", words));
            }
        }
        return text.ToString();
    }
}

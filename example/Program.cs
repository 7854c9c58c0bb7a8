// The host's part, which the engine does for the app: it starts the app's start object, runs the
// frames, delivers the clicks typed on standard input and prints what the screen would show.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using EvdaVan.MobileSnapSHOT;

/// <summary>
/// Runs the app about 30 frames a second until it quits or the input ends; each input line is
/// "OBJECT.METHOD", "OBJECT.METHOD LABEL TEXT" or "dump".
/// </summary>
public static class Program
{
    public static void Main()
    {
        new GameObject("Configuration").AddComponent<ConfigurationFilesLoader>();
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        bool inputEnded = false;
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            inputEnded = true;
        });
        reader.IsBackground = true;
        reader.Start();
        while (!Application.quitRequested && !(inputEnded && lines.IsEmpty))
        {
            PlayerLoop.Frame();
            string line;
            if (lines.TryDequeue(out line))
            {
                Follow(line.Trim());
            }
            Thread.Sleep(33);
        }
    }

    /// <summary>
    /// Sends the message to the named object, as a button does, with the label showing the text
    /// when one is given, as a list item does.
    /// </summary>
    private static void Follow(string line)
    {
        if (line == "dump")
        {
            foreach (GameObject gameObject in PlayerLoop.Objects)
            {
                if (gameObject.transform.parent == null)
                {
                    Dump(gameObject, "");
                }
            }
            return;
        }
        int dot = line.IndexOf('.');
        GameObject target = dot > 0 ? GameObject.Find(line.Substring(0, dot)) : null;
        int space = line.IndexOf(' ', dot + 1);
        UILabel label = space < 0 ? null : FindLabel(line.Substring(space + 1));
        if (target == null || (space >= 0 && label == null))
        {
            Console.WriteLine("Can't follow: " + line);
            return;
        }
        try
        {
            target.SendMessage(space < 0 ? line.Substring(dot + 1) : line.Substring(dot + 1, space - dot - 1), label);
        }
        catch (Exception e)
        {
            Console.WriteLine("Can't follow: " + line + ": " + e.Message);
        }
    }

    private static UILabel FindLabel(string text)
    {
        foreach (GameObject gameObject in PlayerLoop.Objects)
        {
            UILabel label = gameObject.GetComponent<UILabel>();
            if (label != null && label.text == text && gameObject.activeInHierarchy)
            {
                return label;
            }
        }
        return null;
    }

    /// <summary>
    /// Each active object, indented under its parent, with its position and what it shows.
    /// </summary>
    private static void Dump(GameObject gameObject, string indent)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        string shown = "";
        UILabel label = gameObject.GetComponent<UILabel>();
        TextMesh text = gameObject.GetComponent<TextMesh>();
        if (label != null)
        {
            shown = " label \"" + label.text.Replace("\n", " | ") + "\"";
        }
        else if (text != null)
        {
            shown = " text \"" + text.text + "\"";
        }
        Console.WriteLine(indent + gameObject.name + " " + gameObject.transform.position + shown);
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Dump(gameObject.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}

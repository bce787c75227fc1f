/*
 * Drives the game from standard input. Start builds the first scene and runs one frame. Each line
 * then goes to Run, which parses one command (hold, press, wait, click or set), turns it into held
 * keys, a method call or a control change followed by a number of Host frames, and returns the
 * Screen text. Key state lives in Host.held and Host.released: Hold fills them and Host clears
 * released after each frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The start: plays the game's scenes from typed commands, one a line, and prints the screen after each.
public static class Game
{
    /// <summary>
    /// These are the key names that commands accept; hold takes several joined with plus, as in
    /// hold left+space 0.5.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow, ["space"] = KeyCode.Space, ["esc"] = KeyCode.Escape
    };

    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        // The loop stops at the end of input or once Host.quit is set, even partway through a
        // command, because Frames checks it too.
        while (!Host.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    public static string Start()
    {
        // The invariant culture makes float parsing of commands, and the numbers Screen prints,
        // use a dot whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Start("mainMenu");
        // One frame runs the Start methods queued while the scene was built, before the first
        // screen is printed.
        Frames(1);
        return Screen();
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        if (command == "hold" && words.Length == 3 && words[1].Split('+').All(keys.ContainsKey) && float.TryParse(words[2], out float held))
            Hold(words[1].Split('+').Select(k => keys[k]).ToList(), FrameCount(held));
        else if (command == "press" && words.Length == 2 && keys.ContainsKey(words[1]))
        {
            // The key is down for one frame, and the extra frame lets it be seen as released.
            Hold(new List<KeyCode> { keys[words[1]] }, 1);
            Frames(1);
        }
        else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], out float waited))
            Frames(FrameCount(waited));
        else if (command == "click" && (words.Length == 2 || words.Length == 3) && Click(words[1], words.ElementAtOrDefault(2)))
            Frames(1);
        else if (command == "set" && words.Length == 3 && Set(words[1], words[2]))
            Frames(1);
        else
            return "not a command: " + line;
        return Screen();
    }

    static int FrameCount(float seconds)
    {
        // Seconds become whole frames of Host.Step: wait 1 runs 50 frames, and hold right 0.5
        // holds for 25.
        return (int)Math.Round(seconds / Host.Step);
    }

    // a scene loaded by the last frame gets one more, so that it has started
    static void Frames(int count)
    {
        // Example: with count 1, a frame that loads a scene makes count 2; a load on that frame as
        // well would make it 3.
        for (int i = 0; i < count && !Host.quit; i++)
            if (Host.Frame() && i == count - 1)
                count++;
    }

    // the keys count as released in the next frame that runs
    static void Hold(List<KeyCode> pressed, int frames)
    {
        Host.held.UnionWith(pressed);
        Frames(frames);
        Host.held.ExceptWith(pressed);
        Host.released.UnionWith(pressed);
    }

    // what a button, or a pointer entering one, calls
    static bool Click(string method, string objectName)
    {
        foreach (MonoBehaviour behaviour in Host.Behaviours())
        {
            // DeclaredOnly skips methods inherited from base classes. The first enabled behaviour
            // on an active object, in creation order, that declares the method wins.
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (found != null)
            {
                // A method with parameters gets the active object named by the third word, or null
                // when none matches. DoNotWrapExceptions lets the method's exceptions surface as
                // themselves.
                found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : new object[] { GameObject.Find(objectName ?? "") }, null);
                return true;
            }
        }
        return false;
    }

    static bool Set(string name, string value)
    {
        GameObject control = GameObject.Find(name);
        // Only Scenes.Control adds sliders and toggles, so a control found here has a handler name
        // recorded for the call below.
        if (control?.GetComponent<Slider>() is Slider slider && float.TryParse(value, out float number))
            slider.value = number;
        else if (control?.GetComponent<Toggle>() is Toggle toggle && (value == "on" || value == "off"))
            toggle.isOn = value == "on";
        else
            return false;
        return Click(Scenes.handlers[name], null);
    }

    public static string Screen()
    {
        // Objects appear in creation order, with one line per kind of component they carry;
        // inactive objects and children of inactive ones are left out.
        StringBuilder screen = new StringBuilder($"scene {Host.scene}, time scale {Time.timeScale}\n");
        screen.Append($"selected: {EventSystem.current?.currentSelectedGameObject?.name ?? "none"}\n");
        foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy))
        {
            if (o.GetComponent<Canvas>()?.enabled == true)
                screen.Append($"canvas {o.name}\n");
            if (o.GetComponent<TMP_Text>() is TMP_Text text)
                screen.Append($"text {o.name} ({text.alignment}): {text.text}\n");
            if (o.GetComponent<Slider>() is Slider slider)
                screen.Append($"slider {o.name}: {slider.value:F2}\n");
            if (o.GetComponent<Toggle>() is Toggle toggle)
                screen.Append($"toggle {o.name}: {(toggle.isOn ? "on" : "off")}\n");
            if (o.GetComponent<Animator>() is Animator animator)
                screen.Append($"animator {o.name}: speed {animator.speed:F2}{string.Concat(animator.integers.Select(i => $", {i.Key} {i.Value}"))}\n");
            if (o.GetComponent<playerMovement>() is playerMovement player)
                screen.Append($"player: position {(Vector2)o.transform.position}, velocity {o.GetComponent<Rigidbody2D>().velocity}, facing {(o.transform.localScale.x < 0 ? "left" : "right")}, state {player.GetPlayerState()}\n");
            if (o.GetComponent<follow>() != null)
                screen.Append($"camera: {o.transform.position}\n");
            if (o.GetComponent<ProgressScroll>() != null)
                screen.Append($"pointer: {o.transform.localPosition.x:F2}\n");
            if (o.GetComponent<AudioSource>() is AudioSource sound && sound.isPlaying)
                screen.Append($"sound {sound.clip.name} at {(Vector2)o.transform.position}: volume {sound.volume:F2}\n");
        }
        return screen.ToString();
    }
}

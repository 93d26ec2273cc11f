using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What Unity does for a player: launches the game on main_menu, turns typed commands into taps,
/// keys, touches and messages, runs the frames and shows the texts on screen.
/// </summary>
public static class Host
{
    /// <summary>A fresh launch: every object of the last one is gone, PlayerPrefs stay.</summary>
    public static void Launch()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("main_menu");
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Carries out one command and runs a frame (or the frames of a wait); returns an error or null.</summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string error = words.Length == 0 ? null : Do(words);
        int frames = words.Length == 2 && words[0] == "wait" ? (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime) : 1;
        // A scene loads at the end of a frame; one more frame starts it.
        for (int i = 0; i < Math.Max(frames, 1) && !Application.quitRequested; i++)
        {
            if (Engine.Frame()) Engine.Frame();
        }
        return error;
    }

    static string Do(string[] words)
    {
        switch (words[0] + " " + (words.Length > 1 ? words[1] : ""))
        {
            case "press escape": Input.PressKey(KeyCode.Escape); return null;
            case "hold fire1": Input.SetAxis("Fire1", 1); return null;
            case "release fire1": Input.SetAxis("Fire1", 0); return null;
        }
        if (words[0] == "wait" && words.Length == 2) return null;
        if (words[0] == "tap" && words.Length == 2)
        {
            GameObject button = GameObject.Find(words[1]);
            if (button == null || button.GetComponent<Button>() == null) return "no active button " + words[1];
            button.GetComponent<Button>().onClick.Invoke();
            return null;
        }
        if (words[0] == "send" && words.Length >= 3)
        {
            GameObject target = GameObject.Find(words[1]);
            if (target == null) return "no active object " + words[1];
            return Send(target, words[2], words[3..]);
        }
        return "unknown command: " + string.Join(" ", words);
    }

    /// <summary>Unity's SendMessage, with any number of arguments read as the method's parameter types.</summary>
    static string Send(GameObject target, string method, string[] args)
    {
        bool found = false;
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null || info.GetParameters().Length != args.Length) continue;
            ParameterInfo[] parameters = info.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++) values[i] = Convert.ChangeType(args[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
            object result = info.Invoke(behaviour, values);
            if (result is System.Collections.IEnumerator routine) behaviour.StartCoroutine(routine);
            found = true;
        }
        return found ? null : "no method " + method + " with " + args.Length + " arguments on " + target.name;
    }

    /// <summary>The active, non-empty texts on screen, one "path: text" a line; a panel moved off the screen is not shown.</summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject go in Engine.AllObjects())
        {
            Text text = go.GetComponent<Text>();
            if (text == null || !go.activeInHierarchy || text.text.Length == 0 || OffScreen(go.transform)) continue;
            screen.Append(Path(go.transform)).Append(": ").AppendLine(text.text.Replace("\n", "\\n"));
        }
        return screen.ToString();
    }

    static bool OffScreen(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            if (t is RectTransform rect && (rect.offsetMin.x >= UnityEngine.Screen.width || rect.offsetMin.y >= UnityEngine.Screen.height)) return true;
        }
        return false;
    }

    static string Path(Transform t)
    {
        return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
    }
}

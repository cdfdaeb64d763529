using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean state and plays the host: builds its objects as a scene would,
// delivers messages and runs frames.
public abstract class Host
{
    protected Host()
    {
        foreach (Object go in Object.FindObjectsOfType(typeof(GameObject))) Object.DestroyImmediate(go);
        Application.LoadLevel("Test");
        Engine.Frame(0f);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        GameManager.GameType = "TimeTrial";
        Application.platform = RuntimePlatform.WindowsEditor;
        Input.keysHeld.Clear();
        Input.axes.Clear();
        Input.touches = new Touch[0];
        Input.acceleration = Vector3.zero;
        Input.mouseButtonDown = false;
    }

    // An object made inactive, so that its fields are set before Awake and OnEnable run.
    protected static GameObject Scene(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    protected static UILabel Label() { return new GameObject("Label", typeof(UILabel)).GetComponent<UILabel>(); }

    protected static GameObject PlayServices() { return new GameObject("PlayServices", typeof(PlayServicesPlugin)); }

    protected static ScoreManager Score()
    {
        ScoreManager score = new GameObject("ScoreManager", typeof(ScoreManager)).GetComponent<ScoreManager>();
        score.CoinLabel = Label();
        score.DiamondLabel = Label();
        return score;
    }

    protected static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++) Engine.Frame(seconds);
    }
}

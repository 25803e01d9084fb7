using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine with the host's scenes, the host's own commands, and the console
/// output (Debug.Log and the stand-ins' logs) captured.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Scenes.Register();
        EngineHost.Reset();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>Sets the prefs ("key", value, ...), loads the scene and runs its first frame.</summary>
    protected void Load(string scene, params object[] prefs)
    {
        for (int i = 0; i < prefs.Length; i += 2)
        {
            PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
        }
        SceneManager.LoadScene(scene);
        EngineHost.Frame(Program.FrameSeconds);
    }

    /// <summary>Runs host commands, as typed at the console.</summary>
    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
    }

    protected string Log
    {
        get { return output.ToString(); }
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}

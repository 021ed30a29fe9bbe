using System;
using System.IO;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a new save with the example's scenes, drives the game with the example's
/// typed commands, and fails the test when a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Console.SetOut(output);
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.RunFrame();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    /// <summary>What the game printed since the last call.</summary>
    protected string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static GameObject Obj(string name) { return Host.Find(name); }
    protected static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
    protected static string TextOf(string name) { return Get<Text>(name).text; }
    protected static bool Active(string name) { return Host.Find(name).activeInHierarchy; }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Host.Errors);
    }
}

using System;
using Stubs;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part (Unity's, here the stand-in's): registers the scenes, loads the
/// main menu and runs the typed commands, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.PrefsFile = "PlayerPrefs.txt";
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Host.RunFrame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}

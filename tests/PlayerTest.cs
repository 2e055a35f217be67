using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's singletons are static, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the Player's scenes and commands as the program does, with its own PlayerPrefs file and
/// settings, and keeps what the game and the stand-ins print.
/// </summary>
public abstract class PlayerTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected PlayerTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        Environment.SetEnvironmentVariable("REWARDED_VIDEO_READY", null);
        Environment.SetEnvironmentVariable("GDPR_APPLICABLE", null);
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected void Load(string scene, bool v15ab = false)
    {
        Assert.True(SceneBuilder.Load(scene, v15ab));
    }

    /// <summary>
    /// Runs the commands and answers what they printed.
    /// </summary>
    protected string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            CommandRunner.Execute(line);
        }
        return output.ToString().Substring(start);
    }

    protected static GameObject Find(string path)
    {
        return CommandRunner.Find(path);
    }

    protected static T Get<T>(string path) where T : Component
    {
        return CommandRunner.Find(path).GetComponent<T>();
    }
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example as a player would, with its own save folder, and reads what the
/// game printed. A test fails if anything printed an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly string saves = Path.Combine(Path.GetTempPath(), "claw-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Console.SetOut(output);
        Application.persistentDataPath = saves;
        UnityEngine.Random.InitState(7);
    }

    protected string Output { get { return output.ToString(); } }

    /// <summary>A start with permission given, after the tutorial unless told otherwise, run into scene 1.</summary>
    protected void Start(bool tutorialDone = true)
    {
        PlayerPrefs.SetInt("UserHasGivenPermission", 1);
        if (tutorialDone) PlayerPrefs.SetInt("TutorialFinished", 1);
        Program.Start();
        Run("frames 40");
        Assert.True(GameManager.Instance != null);
        if (tutorialDone) RandomEvents.Instance.TimeLeftUntilRandomEvent = 1e6f;
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Execute(line);
    }

    /// <summary>Steers nowhere, grabs and waits until the claw is back up.</summary>
    protected void Grab()
    {
        Run("click ClawHandler.Grab", "frames 300");
    }

    /// <summary>Output printed since the call, for a step's own lines.</summary>
    protected string After(Action step)
    {
        int from = output.GetStringBuilder().Length;
        step();
        return output.ToString().Substring(from);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(saves)) Directory.Delete(saves, true);
        Assert.DoesNotContain("Exception", output.ToString());
    }
}

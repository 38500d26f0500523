using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh GAME_DATA_DIR for one test: the saves and PlayerPrefs of a new player.</summary>
public sealed class GameDir : IDisposable
{
    public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public GameDir()
    {
        Directory.CreateDirectory(Path);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path);
    }

    /// <summary>Starts the game once and writes a save of a named player, after setup changed the state.</summary>
    public static void SaveAGame(Action setup = null)
    {
        new Session("main");
        SaveLoad.charName = "Ayla";
        SaveLoad.NewGame = false;
        if (setup != null) setup();
        SaveLoad.Instance.ForceSave();
        SaveLoad.Instance.ForceSave();
    }

    public void Dispose()
    {
        Directory.Delete(Path, true);
    }
}

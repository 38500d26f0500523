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

    public void Dispose()
    {
        Directory.Delete(Path, true);
    }
}

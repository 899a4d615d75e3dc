using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, fresh static state and an empty save folder.
/// </summary>
public abstract class TestBase : IDisposable
{
    protected readonly string SaveFolder;

    protected TestBase()
    {
        foreach (var assembly in new[] { typeof(App).Assembly, typeof(GameObject).Assembly })
        foreach (var type in assembly.GetTypes())
        {
            if (type.TypeInitializer == null || type.ContainsGenericParameters)
                continue;
            type.TypeInitializer.Invoke(null, null);
        }
        Engine.Reset();
        SaveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveFolder);
        Application.persistentDataPath = SaveFolder;
    }

    /// <summary>Steps the engine until done is true; false when the time runs out first.</summary>
    protected static bool RunUntil(Func<bool> done, float seconds = 60f, float step = 1f / 30f)
    {
        for (float t = 0f; t < seconds; t += step)
        {
            if (done())
                return true;
            Engine.Step(step);
        }
        return done();
    }

    protected static void Run(float seconds, float step = 1f / 30f)
    {
        RunUntil(() => false, seconds, step);
    }

    public void Dispose()
    {
        try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
    }
}

/*
 * Every test starts with the same static state and its own save folder. The first construction
 * deep-copies each writable static field of the game and engine assemblies, and every construction
 * then writes a new copy of those values back. After that it resets the engine and points the
 * persistent data path at a new temp folder, which Dispose deletes. Parallel runs are turned off
 * because this state is shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, the static state the program starts with and an empty
/// save folder.
/// </summary>
public abstract class TestBase : IDisposable
{
    /// <summary>
    /// Built once, then left unchanged: each restore writes a copy of these values, not the values
    /// themselves.
    /// </summary>
    static List<(FieldInfo field, object value)> startState;
    /// <summary>
    /// MemberwiseClone is protected, so it is called through reflection to shallow-copy any object.
    /// </summary>
    static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    protected readonly string SaveFolder;

    protected TestBase()
    {
        if (startState == null)
        {
            startState = new List<(FieldInfo, object)>();
            foreach (var assembly in new[] { typeof(App).Assembly, typeof(GameObject).Assembly })
            foreach (var type in assembly.GetTypes())
            {
                // Open generic types have no concrete static fields whose values can be read.
                if (type.ContainsGenericParameters)
                    continue;
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral && !field.IsInitOnly)
                        startState.Add((field, fresh(field.GetValue(null))));
            }
        }
        foreach (var (field, value) in startState)
            field.SetValue(null, fresh(value));

        Engine.Reset();
        // The "N" format gives 32 hex digits with no dashes, so each test gets a unique folder
        // name.
        SaveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveFolder);
        Application.persistentDataPath = SaveFolder;
    }

    /// <summary>A deep copy that later changes to the value don't reach.</summary>
    static object fresh(object value) => fresh(value, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));

    static object fresh(object value, Dictionary<object, object> copies)
    {
        if (value == null || value is string || value is Delegate || value is MemberInfo || value.GetType().IsPrimitive || value.GetType().IsEnum)
            return value;
        // Keyed by reference, so an object reached twice maps to one copy and cycles end here.
        if (copies.TryGetValue(value, out var done))
            return done;
        object copy = value is Array array ? array.Clone() : memberwiseClone.Invoke(value, null);
        // Registered before its fields are copied, so a cycle leading back here finds this copy.
        copies[value] = copy;
        if (copy is Array items)
        {
            // Arrays with more than one dimension keep only the shallow clone.
            if (items.Rank == 1)
                for (int i = 0; i < items.Length; i++)
                    items.SetValue(fresh(items.GetValue(i), copies), i);
            return copy;
        }
        // Fields are walked type by type because DeclaredOnly leaves out inherited ones; primitive
        // fields were already copied by the clone.
        for (var type = copy.GetType(); type != null; type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.FieldType.IsPrimitive)
                    field.SetValue(copy, fresh(field.GetValue(copy), copies));
        return copy;
    }

    /// <summary>The scene's App with its services (Awake), disabled so the boot (Start) stays out.</summary>
    protected static App NewApp()
    {
        App app = Scene.Build();
        app.enabled = false;
        return app;
    }

    /// <summary>Steps the engine until done is true; false when the time runs out first.</summary>
    protected static bool RunUntil(Func<bool> done, float seconds = 60f, float step = 1f / 30f)
    {
        // The condition is checked before each step, so one that already holds costs no step.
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
        // An IOException is ignored, so a folder that can't be deleted doesn't fail the test.
        try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: the game's static fields as the process began them,
/// empty PlayerPrefs and game services, a seeded Random, and the example's scene loaded to the main
/// menu.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly List<KeyValuePair<FieldInfo, object>> statics = Snapshot();
    static readonly TextWriter console = Console.Out;

    /// <summary>
    /// What the game logged during the test.
    /// </summary>
    protected static StringWriter log;

    protected GameTest()
    {
        log = new StringWriter();
        Console.SetOut(log);
        Restart(true);
    }

    /// <summary>
    /// A script's exception is logged, as Unity does, and fails the test.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Error: ", log.ToString());
    }

    /// <summary>
    /// Starts the game again, as a new process would: with the saved PlayerPrefs and the store's
    /// purchases unless cleared.
    /// </summary>
    protected static void Restart(bool clearSaved)
    {
        foreach (KeyValuePair<FieldInfo, object> field in statics)
        {
            // Like the saved PlayerPrefs, the store's purchases outlast a start.
            if (!clearSaved && field.Key.DeclaringType == typeof(UM_InAppPurchaseManager))
            {
                continue;
            }
            field.Key.SetValue(null, field.Value);
            // HashSet<T> is no ICollection, yet holds state (the store's purchases, fetched ads).
            if (field.Value is IEnumerable && !(field.Value is Array) && !(field.Value is string))
            {
                field.Value.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(field.Value, null);
            }
        }
        if (clearSaved)
        {
            PlayerPrefs.DeleteAll();
            Social.boards.Clear();
            Social.progressReports.Clear();
        }
        UnityEngine.Random.InitState(1);
        GameScene.Start();
        Host.Run(3);
    }

    static List<KeyValuePair<FieldInfo, object>> Snapshot()
    {
        var fields = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Type type in typeof(StateManager).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters)
            {
                continue;
            }
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    fields.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                }
            }
        }
        return fields;
    }

    protected static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// Clicks the button of that name, as the player does, and lets one frame pass.
    /// </summary>
    protected static void Press(string name)
    {
        Assert.True(GameScene.Press(name), "no button " + name + " to press");
        Host.Frame();
    }

    /// <summary>
    /// A touch at those pixels, lifted the frame after.
    /// </summary>
    protected static void Tap(float x, float y)
    {
        Host.Touch(x, y);
        Host.Frame();
        Host.Frame();
    }
}

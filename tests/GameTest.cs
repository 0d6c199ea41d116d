using System;
using System.Collections;
using System.Collections.Generic;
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
public abstract class GameTest
{
    static readonly List<KeyValuePair<FieldInfo, object>> statics = Snapshot();

    protected GameTest()
    {
        Restart(true);
    }

    /// <summary>
    /// Starts the game again, as a new process would: with the saved PlayerPrefs unless cleared.
    /// </summary>
    protected static void Restart(bool clearSaved)
    {
        foreach (KeyValuePair<FieldInfo, object> field in statics)
        {
            field.Key.SetValue(null, field.Value);
            if (field.Value is ICollection && !(field.Value is Array))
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

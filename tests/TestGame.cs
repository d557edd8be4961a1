using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the game's and the engine's static state back to a fresh start, as a new run of the game.
/// </summary>
public static class TestGame
{
    static Dictionary<FieldInfo, object> initial;

    public static void Reset()
    {
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (var type in new[] { typeof(The).Assembly, typeof(EngineLoop).Assembly }.SelectMany(a => a.GetTypes()))
                if (!type.ContainsGenericParameters)
                    foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsLiteral) initial[field] = Copy(field.GetValue(null));
        }
        foreach (var pair in initial)
        {
            if (!pair.Key.IsInitOnly) pair.Key.SetValue(null, Copy(pair.Value));
            else if (pair.Value is IDictionary || pair.Value is IList && !pair.Value.GetType().IsArray) Refill(pair.Key.GetValue(null), pair.Value);
        }
        EngineLoop.Reset();
    }

    static object Copy(object value)
    {
        if (!(value is IDictionary) && !(value is IList) || value.GetType().IsArray) return value;
        var copy = Activator.CreateInstance(value.GetType());
        Refill(copy, value);
        return copy;
    }

    static void Refill(object target, object from)
    {
        if (target is IDictionary d) { d.Clear(); foreach (DictionaryEntry e in (IDictionary)from) d[e.Key] = e.Value; }
        else { var l = (IList)target; l.Clear(); foreach (var e in (IList)from) l.Add(e); }
    }

    /// <summary>A fresh game started by the host example (server stand-in, scenes, menu).</summary>
    public static GameHost Start()
    {
        Reset();
        var host = new GameHost();
        host.Start(null);
        return host;
    }

    /// <summary>A fresh game with level 1 loaded through the menu's Play button.</summary>
    public static GameHost PlayFirstLevel()
    {
        var host = Start();
        host.Wait(2);
        host.Execute("click Play");
        host.Wait(2);
        return host;
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh as a new process would (every static of the game, the stand-ins and the
// example back to its first value, an empty save file, sounds caught), then drives it with the
// example's own commands.
static class Play
{
    public static StringWriter output;
    static Dictionary<FieldInfo, object> first;

    // A collection is copied, so that what the game adds to it stays out of the first values.
    static object Fresh(object value)
    {
        return value is ICollection ? Activator.CreateInstance(value.GetType(), value) : value;
    }

    public static void Start(Action<int> level = null, int save = 0, int highest = 0)
    {
        if (first == null)
        {
            first = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo field in new[] { typeof(Data), typeof(GameObject), typeof(Host) }.SelectMany(t => t.Assembly.GetTypes())
                .Where(t => !t.ContainsGenericParameters && !t.Name.StartsWith("<"))
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                first[field] = Fresh(field.GetValue(null));
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in first)
        {
            pair.Key.SetValue(null, Fresh(pair.Value));
        }
        PlayerPrefs.path = System.IO.Path.GetTempFileName();
        if (save != 0)
        {
            PlayerPrefs.SetInt("save", save);
        }
        if (highest != 0)
        {
            PlayerPrefs.SetInt("higtLevel", highest);
        }
        output = new StringWriter();
        Console.SetOut(output);
        Host.Boot();
        if (level != null)
        {
            Application.sceneBuilder = level;
        }
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    public static string Path()
    {
        return string.Join(" ", Data.blockGroup.Select(b => b.position.ToString()));
    }

    public static BaseBlock Block(float x, float y)
    {
        return ConnectCheck.Inst.blocks.First(b => b.position.x == x && b.position.y == y).GetComponent<BaseBlock>();
    }

    public static UISprite Sprite(Component block)
    {
        return block.transform.Find("sprite").GetComponent<UISprite>();
    }

    public static int Count(string sound)
    {
        return output.ToString().Split('\n').Count(l => l.StartsWith("sound " + sound));
    }
}

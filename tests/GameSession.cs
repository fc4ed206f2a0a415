using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game as the player would have it: every static field of the game's and the
/// host's types reset and their static initialisers rerun, the save in its own folder, the output
/// captured. A restart keeps the folder.
/// </summary>
public sealed class GameSession : IDisposable
{
    static readonly TextWriter ConsoleOut = Console.Out;
    readonly StringWriter _output = new StringWriter();
    readonly bool _ownsFolder;
    public readonly string SaveFolder;
    public readonly Host Host;

    public GameSession(int seed = 1, string saveFolder = null)
    {
        ResetStatics(typeof(GameController).Assembly);
        ResetStatics(typeof(Host).Assembly);
        _ownsFolder = saveFolder == null;
        SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory("game-test-").FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
        Console.SetOut(_output);
        Host = Host.Start(seed);
    }

    /// <summary>
    /// A new start on the same save.
    /// </summary>
    public GameSession Restart(int seed = 1)
    {
        Console.SetOut(ConsoleOut);
        return new GameSession(seed, SaveFolder);
    }

    /// <summary>
    /// Runs the command lines and returns what they printed.
    /// </summary>
    public string Run(params string[] lines)
    {
        int start = _output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            Host.Run(line);
        }
        return _output.ToString().Substring(start);
    }

    /// <summary>
    /// Runs a direct call into the game and returns what it printed.
    /// </summary>
    public string Call(Action action)
    {
        int start = _output.GetStringBuilder().Length;
        action();
        return _output.ToString().Substring(start);
    }

    /// <summary>
    /// Plays the intro and opens the stage select, as after a first start.
    /// </summary>
    public GameSession ToStageSelect()
    {
        Run("wait 3.2", "click Canvas/Title/Play");
        return this;
    }

    /// <summary>
    /// From the stage select, starts stage 1.
    /// </summary>
    public GameSession StartStageOne()
    {
        ToStageSelect().Run("click Canvas/StageSelect/Stages/#0", "click Canvas/StageConfirm/Start");
        return this;
    }

    public string Text(string path)
    {
        GameObject go = Host.Find(path);
        TMPro.TextMeshProUGUI tmp = go.GetComponent<TMPro.TextMeshProUGUI>();
        return tmp != null ? tmp.text : go.GetComponent<UnityEngine.UI.Text>().text;
    }

    public bool Shown(string path)
    {
        GameObject go = Host.Find(path);
        return go && go.activeInHierarchy;
    }

    /// <summary>
    /// The session that made the save folder removes it; restarts are disposed before it.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(ConsoleOut);
        if (_ownsFolder && Directory.Exists(SaveFolder))
        {
            Directory.Delete(SaveFolder, true);
        }
    }

    static void ResetStatics(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // A reflection call of a type initializer runs only once, so it is called from IL.
                DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }
}

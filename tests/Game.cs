using System.IO;
using Danmaku;
using Danmaku.YoumuC;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as play/ does: its scenes, its input lines. Debug output is kept: the last
/// line, and every error, which fails the step that logged it.
/// </summary>
public static class Game
{
    sealed class Log : StringWriter
    {
        public string Last = "";

        public override void WriteLine(string value)
        {
            Last = value;
            if (value.StartsWith("Error:"))
            {
                base.WriteLine(value);
            }
        }
    }

    static readonly Log log = new Log();

    static Game()
    {
        Scenes.Register();
        System.Console.SetError(log);
    }

    public static string LastLog { get { return log.Last; } }

    public static void Load(string scene)
    {
        Engine.Load(scene);
        Step("");
    }

    /// <summary>
    /// The title's Submit: the pool is cleared and the battle starts.
    /// </summary>
    public static void City()
    {
        Load("Main");
        Step("Submit");
        Step("");
    }

    public static void Step(string line)
    {
        Assert.Null(Program.Step(line));
        Assert.Equal("", log.ToString());
    }

    public static YoumuCharacter P1 { get { return (YoumuCharacter)GameSystem.Player; } }

    public static YoumuCharacter P2 { get { return (YoumuCharacter)GameSystem.PlayerEnemy; } }

    public static string Music { get { return AudioManager.Instance.musicSource.isPlaying ? AudioManager.Instance.musicSource.clip.name : "-"; } }

    public static string State(Character c)
    {
        return ((FinateStateMachine<Character>)c.Action).CurrentState.action.GetType().Name;
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}

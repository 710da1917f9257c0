// Stands in for the Unity player: loads build index 0, then takes one line of input a step and
// prints one line of what a player would see after it. Debug.Log goes to standard error.
//
// A line: [frames] Name Name=value click:Button ... Names are held (buttons, or axes at 1) for the
// frames, default 1; each frame is 0.02 s of game time. The clicks run before the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Danmaku;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scenes must be registered before Load(0), which indexes the registered list, and the first
    /// Frame runs Start on the new scene's behaviours before anything is printed. After that, each
    /// input line prints either its error text or a fresh description, until standard input ends.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        Engine.Frame();
        Console.WriteLine(Describe());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string error = Step(line);
            Console.WriteLine(error ?? Describe());
        }
    }

    /// <summary>
    /// Runs one input line; gives the reason when the line can't be run.
    /// </summary>
    public static string Step(string line)
    {
        // A null separator array splits on any whitespace and empty entries are dropped, so "3
        // Fire Horizontal=-1" gives three words.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        int first = 0;
        // Only a leading integer is a frame count: "3 Fire" holds Fire for 3 frames, while "Fire
        // 3" holds both Fire and 3 at 1 for one frame. A count of 0 or less runs the clicks and no
        // frames.
        if (words.Length > 0 && int.TryParse(words[0], out int count))
        {
            frames = count;
            first = 1;
        }
        var held = new Dictionary<string, float>();
        var clicks = new List<string>();
        foreach (string word in words.Skip(first))
        {
            string[] parts = word.Split('=');
            // A bare name is held at 1; "Horizontal=-0.5" holds -0.5, parsed with the invariant
            // culture so a dot is the decimal sign.
            float value = 1;
            if (word.StartsWith("click:"))
            {
                clicks.Add(word.Substring(6));
            }
            else if (parts.Length == 1 || float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                // A name given twice keeps its last value.
                held[parts[0]] = value;
            }
            else
            {
                // Parsing ends before any click or frame runs, so a line with a bad number changes
                // nothing.
                return "? not a number: " + word;
            }
        }
        // Clicks run in order; if one fails, the clicks before it have already run, but no frames
        // are run.
        foreach (string button in clicks)
        {
            UIS ui = UnityEngine.Object.FindObjectOfType<UIS>();
            if (!ui)
            {
                return "? no button " + button + " on this screen";
            }
            switch (button)
            {
                case "StartButton": ui.StartButton(); break;
                case "DesButton": ui.DesButton(); break;
                case "BackButton": ui.BackButton(); break;
                default: return "? no button " + button;
            }
        }
        // Held is cleared before and after, so input never carries over to the next line: a button
        // held on one line reads as released on the next line's first frame, which makes
        // GetButtonUp true there.
        Engine.Held.Clear();
        foreach (var pair in held)
        {
            Engine.Held[pair.Key] = pair.Value;
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        Engine.Held.Clear();
        return null;
    }

    /// <summary>
    /// The scene, the game time, the music and the sounds since the last line, and what the
    /// scene shows.
    /// </summary>
    public static string Describe()
    {
        string scene = SceneManager.GetActiveScene().name;
        string text = string.Format(CultureInfo.InvariantCulture, "{0} t={1:F2}", scene, Time.time);
        AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
        text += " music " + (audio && audio.musicSource.isPlaying ? audio.musicSource.clip.name : "-");
        if (audio && audio.audiosource.oneShots.Count > 0)
        {
            text += " sounds " + string.Join(",", audio.audiosource.oneShots.Select(c => c.name));
            // Clearing the one-shots here makes each description list only the sounds played since
            // the one before.
            audio.audiosource.oneShots.Clear();
        }
        UIS start = UnityEngine.Object.FindObjectOfType<UIS>();
        if (start)
        {
            text += string.Format(" | A {0} B {1} | description {2} | black {3}", start.texta.text, start.textb.text,
                start.UIDes.activeSelf ? "shown" : "hidden", start.Black.activeSelf ? "shown" : "hidden");
        }
        // Fighter details need both fighters set, so other scenes, or a City without both, show
        // none.
        if (scene == "City" && GameSystem.Player && GameSystem.PlayerEnemy)
        {
            text += " | P1 " + Fighter(GameSystem.Player, Fill<UI_HP>(), Fill<UI_MP>(), Fill<UI_SPA>(), Fill<UI_SPB>());
            text += " | P2 " + Fighter(GameSystem.PlayerEnemy, Fill<UI_HP2>(), Fill<UI_MP2>(), Fill<UI_SPA2>(), Fill<UI_SPB2>());
            MainCamera camera = UnityEngine.Object.FindObjectOfType<MainCamera>();
            text += " | bullets " + BulletManager.bullets.Count + " | camera " + camera.transform.position;
            text += " | end picture " + (GameSystem.endcg && GameSystem.endcg.activeSelf ? "shown" : "hidden");
        }
        return text;
    }

    static string Fighter(Character c, float hp, float mp, float spa, float spb)
    {
        var machine = c.Action as FinateStateMachine<Character>;
        // The state shows as the current state's action type name without "State", or "-" when
        // Action is not a FinateStateMachine<Character>.
        string state = machine == null ? "-" : machine.CurrentState.action.GetType().Name.Replace("State", "");
        Skill casting = c.SkillSystem.SkillCasting;
        var youmu = c as Danmaku.YoumuC.YoumuCharacter;
        return string.Format(CultureInfo.InvariantCulture,
            "{0} {1} face {2:F0} {3} HP {4} MP {5} SPA {6} SPB {7} bars {8:F2}/{9:F2}/{10:F2}/{11:F2} cast {12}{13}",
            c.Position, state, c.AngleDiration, c.Lock ? "lock" : "free", c.HP, c.MP, c.SPA, c.SPB, hp, mp, spa, spb,
            casting == null ? "-" : casting.GetType().Name.Replace("Skill", ""),
            youmu && !youmu.model.gameObject.activeSelf ? " down" : "");
    }

    static float Fill<T>() where T : MonoBehaviour
    {
        // Reads the Image fill of the first object with a T component; Scenes.AddBar puts both on
        // one object.
        return UnityEngine.Object.FindObjectOfType<T>().GetComponent<Image>().fillAmount;
    }
}

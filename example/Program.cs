// The start: plays the engine's part. Loads the lobby, then runs typed commands, one a line, and
// after each prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    const float Frame = 0.1f;
    const string Help = "commands: click NAME-or-PATH, wait SECONDS, hurt N, shoot N, kill N, quit";

    public static void Main()
    {
        Start();
        Console.WriteLine(Help);
        Console.WriteLine(Listing());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
    }

    /// <summary>Registers the scenes and loads the lobby.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        while (Engine.Step(Frame)) { }
    }

    /// <summary>Runs one command, then its frames of 0.1 s (counted unscaled); returns what it said and the listing.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        string said = "";
        int frames = 1;
        try
        {
            switch (words.FirstOrDefault())
            {
                case "click": said = Click(arg); break;
                case "wait": frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Frame); break;
                case "hurt": Object.FindObjectOfType<FPSPlayer>().HitPoints -= int.Parse(arg); break;
                case "shoot":
                    PlayerWeapons weapons = Object.FindObjectOfType<PlayerWeapons>();
                    WeaponBehavior weapon = weapons.weaponOrder[weapons.currentWeapon].GetComponent<WeaponBehavior>();
                    for (int i = 0; i < int.Parse(arg); i++) weapon.Fire();
                    break;
                case "kill":
                    foreach (AI ai in Object.FindObjectsOfType<AI>().Take(int.Parse(arg))) ai.Die();
                    break;
                case "quit": Application.Quit(); return "bye";
                default: return Help;
            }
        }
        catch (FormatException) { return "N and SECONDS are numbers"; }
        catch (NullReferenceException) { return "no player in this scene"; }
        // A frame that loads a scene is followed by one more, so the listing shows it started.
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            if (Engine.Step(Frame)) i--;
        }
        return said + Listing();
    }

    static string Click(string path)
    {
        Button button = GameObject.Find(path)?.GetComponent<Button>();
        if (button == null) return "no active button " + path + "\n";
        if (!button.interactable) return path + " is not interactable\n";
        button.onClick.Invoke();
        return "";
    }

    static string Name(Component c)
    {
        Transform parent = c.transform.parent;
        return (parent == null ? "" : parent.gameObject.name + "/") + c.gameObject.name;
    }

    /// <summary>Scene, time scale, cash, the active buttons and texts, and the GUI labels.</summary>
    public static string Listing()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine(string.Format("== {0}  timeScale {1}  cash {2}", SceneManager.GetActiveScene().name, Time.timeScale,
            Prefs.Instance == null ? 0 : Prefs.Instance.CurrentCash));
        s.AppendLine("buttons: " + string.Join("  ", Object.FindObjectsOfType<Button>()
            .Select(b => Name(b) + (b.interactable ? "" : " (greyed)"))));
        foreach (Text text in Object.FindObjectsOfType<Text>())
            s.AppendLine("  " + Name(text) + ": " + text.text + (text.color.Equals(Color.white) ? "" : "  " + text.color));
        if (Engine.Labels.Count > 0) s.AppendLine("gui: " + string.Join("  ", Engine.Labels));
        return s.ToString();
    }
}

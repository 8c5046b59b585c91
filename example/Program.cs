/*
 * Builds one scene of named objects, sets their serialized fields by reflection, runs a first
 * frame, then runs one command per line from standard input until input ends. Build fills the
 * static objects map that Run, Show and the tests use to look up objects by name. Every object it
 * makes is also in Engine.scene, which decides what a frame updates. Run handles each command by
 * calling a component directly or by running a frame with buttons down, then prints the result
 * through Show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's and the editor's part for src/ on the stand-in in stubs/UnityEngine. It
/// builds the scene, runs a first frame, then runs one command a line from standard input.
/// </summary>
public static class Program
{
    /// <summary>
    /// Keyed by object name; because Make uses TryAdd, only the first object made under a name can
    /// be looked up here.
    /// </summary>
    public static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    public static void Main()
    {
        Build();
        Console.WriteLine(Show());
        // ReadLine returns null at end of input, which ends the loop.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Builds a fresh scene as the editor would, each serialized field set, and runs its first frame.
    /// </summary>
    public static void Build()
    {
        // Both are cleared so that a repeated Build, as each test does, starts empty and leaves no
        // objects from an earlier scene for frames or GameObject.Find to reach.
        Engine.scene.Clear();
        objects.Clear();
        GameManager manager = Make<GameManager>("GameManager", null);
        // Both totals start at 9; the repair tests expect 8 after one gear is spent.
        manager.gearsConk = manager.gearsBepis = 9;
        // Game starts inactive, so the players and HUDs under it are not activeInHierarchy: the
        // first frame skips their Start and Update, and Show lists none of them.
        GameObject game = Make("Game", null, false);
        Set(manager, "refGame", game);
        MenuScript menu = Make<MenuScript>("Menu", null);
        // Set takes name and value pairs; only the menu screen starts active, while the narration
        // and infos screens start hidden.
        Set(menu, "refGameManager", manager, "controller", "c1", "menuScreen", Make<Image>("MenuScreen", menu).gameObject,
            "narrationScreen", Make<Image>("NarrationScreen", menu, false).gameObject, "infosScreen", Make<Image>("InfosScreen", menu, false).gameObject);
        foreach (string tag in new[] { "Conk", "Bepis" })
        {
            // The controller name is the prefix of the button names, as in c1XboxA for Conk and
            // c2XboxA for Bepis.
            string controller = tag == "Conk" ? "c1" : "c2";
            GameObject player = Make(tag, game);
            player.tag = tag;
            player.AddComponent<PlayerController>().controller = controller;
            player.AddComponent<PlayerRespawn>();
            // Durability 1 is an intact part; the break command sets it to 0.
            Make<PlayerPartsLife>("empty_HurtboxBody", player.transform).durability = 1;
            Make<PlayerPartsLife>("empty_HurtboxLeg", player.transform).durability = 1;
            // The HUD sits under Game and stays hidden with it, while the repair screen made next
            // is top level and starts active.
            Hud hud = Make<Hud>(tag + "Hud", game.transform);
            RepairScreen screen = Make<RepairScreen>(tag + "Repair", null);
            GameObject holder = Make<Image>(tag + "RepairHolder", screen).gameObject;
            Set(hud, "refGearsIcons", Images(tag + "Gear", hud), "refPartsImages", new[] { Make<Image>(tag + "Body", hud, false), Make<Image>(tag + "Leg", hud, false) },
                "refCharacterImages", Images(tag + "Character", hud), "refRepairScreen", screen, "refTotalGearsText", Make<Text>(tag + "Total", hud));
            Set(screen, "repairScreenHolder", holder, "repairTop", Make<Image>(tag + "RepairTop", holder.transform).gameObject,
                "repairBottom", Make<Image>(tag + "RepairBottom", holder.transform).gameObject, "refPlayer", player.GetComponent<PlayerController>(),
                "gearNumberText", Make<Text>(tag + "RepairGears", holder.transform), "refHud", hud, "controller", controller);
        }
        Make<Image>("Button", null).gameObject.AddComponent<UIButtonSoundEvent>();
        Make<AudioSource>("UI_Click", null);
        Make<AudioSource>("UI_ConfirmFeedback", null);
        // Start runs once on each enabled behaviour of every active object, then Update runs with
        // no button down.
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command, then prints what is on screen: the active images and each active text.
    /// </summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so extra spaces do not matter and an empty line reaches the
        // default case.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int number = 0;
        try
        {
            switch (word)
            {
                // press with no names still runs a frame, with nothing down.
                case ["press", .. string[] buttons]:
                    Engine.Frame(buttons);
                    break;
                case ["hover"]:
                    objects["Button"].GetComponent<UIButtonSoundEvent>().OnPointerEnter();
                    break;
                case ["click"]:
                    objects["Button"].GetComponent<UIButtonSoundEvent>().OnPointerDown();
                    break;
                // If the count is not an integer, the guard fails and the line falls through to
                // the default case.
                case ["gears", "Conk" or "Bepis", var count] when int.TryParse(count, out number):
                    objects[word[1] + "Hud"].GetComponent<Hud>().UpdateGear(number);
                    break;
                case ["parts", "Conk" or "Bepis", var code] when int.TryParse(code, out number):
                    objects[word[1] + "Hud"].GetComponent<Hud>().UpdateParts(number);
                    break;
                case ["total", "Conk" or "Bepis", var total] when int.TryParse(total, out number):
                    objects[word[1] + "Hud"].GetComponent<Hud>().UpdateTotalGears(number);
                    break;
                case ["repair", "Conk" or "Bepis"]:
                    objects[word[1] + "Repair"].GetComponent<RepairScreen>().ShowRepairScreen(objects[word[1]]);
                    break;
                case ["break", "Conk" or "Bepis", "body" or "leg"]:
                    // Find searches only the player's direct children by name.
                    objects[word[1]].transform.Find(word[2] == "body" ? "empty_HurtboxBody" : "empty_HurtboxLeg").GetComponent<PlayerPartsLife>().durability = 0;
                    break;
                default:
                    Console.WriteLine("not a command: " + line);
                    // return skips Show, so an unknown command prints only this line.
                    return;
            }
        }
        catch (Exception exception)
        {
            // As in Unity's console, the exception is logged and the game goes on.
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
        Console.WriteLine(Show());
    }

    public static string Show()
    {
        // An object counts only if it and each of its parents are active and its top ancestor is
        // still in the scene.
        List<GameObject> active = objects.Values.Where(o => o.activeInHierarchy).ToList();
        // For example, after total Conk 5 with the game on, the text line holds ConkTotal=[5x].
        return "on: " + string.Join(" ", active.Where(o => o.GetComponent<Image>() != null).Select(o => o.name))
            + "\ntext: " + string.Join(" ", active.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.gameObject.name + "=[" + t.text + "]"));
    }

    private static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject made = new GameObject(name);
        // A null parent makes the object top level.
        made.transform.SetParent(parent?.transform);
        made.SetActive(active);
        objects.TryAdd(name, made);
        return made;
    }

    private static T Make<T>(string name, Component parent, bool active = true) where T : Component, new()
    {
        return Make(name, parent?.gameObject, active).AddComponent<T>();
    }

    private static Image[] Images(string name, Component parent)
    {
        // Range(1, 3) yields 1, 2, 3, so the names end in 1 to 3; all three start hidden.
        return Enumerable.Range(1, 3).Select(i => Make<Image>(name + i, parent, false)).ToArray();
    }

    /// <summary>
    /// Sets serialized fields, private ones too, as the editor does: pairs of a field name and its value.
    /// </summary>
    private static void Set(Component component, params object[] fields)
    {
        // Names and values alternate, so the count must be even, and each name must be a field of
        // the component's runtime type.
        for (int i = 0; i < fields.Length; i += 2)
        {
            component.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
    }
}

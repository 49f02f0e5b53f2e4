// The host's part: loads the scene named on the command line ("Logo" when none), then plays it
// from commands typed on standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scenes.Reset must come first: it registers the scene builders that Engine.Load looks up by
    /// name, so a load before it finds no scene and only logs that it couldn't be loaded.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Reset();
        Engine.Load(args.Length > 0 ? args[0] : "Logo");
        string line;
        // The quit flag is tested before the next read, so a command that quits ends the loop at
        // once instead of waiting for more input.
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line);
                try
                {
                    // Any exception from a command is reported with one generic message and the
                    // loop carries on. Such exceptions include a missing word, an unparsable
                    // number, an unknown touch phase or a missing component.
                    Command(line);
                }
                catch (Exception)
                {
                    Console.WriteLine("Cannot do '" + line + "': see README.md for the commands.");
                }
            }
        }
        if (Application.quitCalled)
        {
            Console.WriteLine("The game has quit.");
        }
    }

    /// <summary>Carries out one typed command; the tests drive the game through it too.</summary>
    public static void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces don't shift the word positions that Number
        // and the cases below rely on; words[0] is always the verb.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The invariant culture makes "0.5" parse the same under any locale; an index past the
        // last word throws and Main reports it.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        string name = words.Length > 1 ? words[1] : null;
        // The is-pattern binds before &&, so named is true only for these five verbs followed by a
        // second word. A bare "show" leaves target null and lists everything.
        bool named = name != null && words[0] is "click" or "drag" or "slide" or "set" or "show";
        // The active object of that name first, else an inactive one.
        GameObject target = named ? Engine.All().Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault() : null;
        // After this check every named verb has a target, so the cases below use it without null
        // checks; only "show" with no name reaches them with null.
        if (named && target == null)
        {
            Console.WriteLine("There is no object named " + name + ".");
            return;
        }
        switch (words[0])
        {
            case "wait":
                // The seconds become whole frames, rounded: "wait 1" at the 0.02 s default runs 50
                // frames, and "wait 0.01" runs none.
                Engine.Run(Number(1));
                break;
            case "load":
                Engine.Load(name);
                break;
            case "fps":
                // "fps 25" makes each later frame 0.04 s long.
                Engine.FrameLength = 1f / Number(1);
                break;
            case "click":
                // Down, up, click in that order, as a tap sends them; an object with no
                // EventTrigger silently gets nothing.
                Pointer(target, EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick);
                break;
            case "drag":
                Pointer(target, EventTriggerType.PointerDown);
                // The pointer moves between PointerDown and the drag events, so Drag and Drop
                // handlers read the new Input.mousePosition; no frame runs in between.
                Input.mousePosition = new Vector3(Number(2), Number(3), 0);
                Pointer(target, EventTriggerType.Drag, EventTriggerType.PointerUp, EventTriggerType.EndDrag);
                break;
            case "touch":
                // The phase name is matched ignoring case ("touch began 100 200"), and the touch
                // exists for exactly one stepped frame before it is cleared.
                Input.touches.Add(new Touch { phase = Enum.Parse<TouchPhase>(words[1], true), position = new Vector2(Number(2), Number(3)) });
                Engine.Step();
                Input.touches.Clear();
                break;
            case "slide":
                // An object without a Slider throws here, and Main prints the generic message.
                Slider slider = target.GetComponent<Slider>();
                if (!slider.interactable)
                {
                    Console.WriteLine(name + " is locked.");
                    break;
                }
                slider.value = Number(2);
                // Listeners get the value read back from the slider after the assignment, not the
                // typed word.
                slider.onValueChanged.Invoke(slider.value);
                break;
            case "set":
                // Word 2 names the component type, word 3 the field and word 4 the new value, as
                // in "set Canvas FPSController someField 3".
                Set(target, words[2], words[3], words[4]);
                break;
            case "show":
                if (target == null)
                {
                    foreach (GameObject gameObject in Engine.All().Where(g => g.activeInHierarchy))
                    {
                        Console.WriteLine(gameObject.name + " " + gameObject.transform.position + " " + gameObject.GetComponent<Image>()?.sprite?.name);
                    }
                }
                else
                {
                    Show(target);
                }
                break;
            case "prefs":
                // Keys print in sorted order because the store is a SortedDictionary; the
                // invariant culture prints floats with a dot.
                foreach (var pref in PlayerPrefs.saved)
                {
                    Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
                }
                break;
            case "gui":
                // Only what OnGUI drew during the last stepped frame; empty before any frame has
                // run.
                GUI.labels.ForEach(Console.WriteLine);
                break;
            default:
                Console.WriteLine("Unknown command " + words[0] + ".");
                break;
        }
    }

    static void Pointer(GameObject target, params EventTriggerType[] events)
    {
        foreach (EventTriggerType type in events)
        {
            // Events go only to the target's own EventTrigger, one after another in the order
            // given, with no frame stepped between them.
            target.GetComponent<EventTrigger>()?.Deliver(type);
        }
    }

    /// <summary>Sets a public field as the inspector or an animation does.</summary>
    static void Set(GameObject target, string component, string field, string value)
    {
        // The component is matched by its short type name and the first match wins; GetField
        // without flags finds only public fields.
        Component script = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == component);
        FieldInfo info = script?.GetType().GetField(field);
        if (info == null)
        {
            Console.WriteLine(target.name + " has no " + component + "." + field + ".");
            return;
        }
        // ChangeType turns the text into the field's type, e.g. "3" into an int or "0.5" into a
        // float. A field type that isn't convertible from text, such as a Vector3 or GameObject,
        // throws.
        info.SetValue(script, Convert.ChangeType(value, info.FieldType, CultureInfo.InvariantCulture));
    }

    static void Show(GameObject target)
    {
        Transform transform = target.transform;
        Image image = target.GetComponent<Image>();
        Console.WriteLine(target.name + (target.activeInHierarchy ? " active" : " inactive") + ", position " + transform.position
            + ", scale " + transform.localScale + ", rotation " + transform.eulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture));
        if (image != null)
        {
            Console.WriteLine("  image " + (image.enabled ? "on" : "off") + ", sprite " + image.sprite?.name + ", colour " + image.color);
            if (image.material != null)
            {
                Console.WriteLine("  material " + image.material.name + ", colour " + image.material.color);
            }
        }
        Text text = target.GetComponent<Text>();
        if (text != null)
        {
            Console.WriteLine("  text \"" + text.text + "\"");
        }
        Slider slider = target.GetComponent<Slider>();
        if (slider != null)
        {
            Console.WriteLine("  slider " + slider.value.ToString(CultureInfo.InvariantCulture) + (slider.interactable ? ", interactable" : ", locked"));
        }
        // Audio sources that have never played print nothing.
        foreach (AudioSource audio in target.GetComponents<AudioSource>().Where(a => a.lastPlayed != null))
        {
            Console.WriteLine("  last sound " + audio.lastPlayed.name);
        }
        EventTrigger trigger = target.GetComponent<EventTrigger>();
        Console.WriteLine("  trigger " + (trigger == null ? "none" : trigger.enabled ? "enabled" : "disabled"));
    }
}

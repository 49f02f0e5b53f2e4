// The host's part: the game's three scenes built in code (engine scenes are not written as files),
// with blank named sprites and named sound clips as art. The example and the tests use these.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each scene is built from code: Make creates positioned images, Prefab keeps templates under an
/// inactive parent, and On wires EventTrigger entries to script methods. Reset registers the
/// builders that Engine.Load calls by name.
/// </summary>
public static class Scenes
{
    /// <summary>The pieces and placeholders of a round.</summary>
    public const int Pieces = 4;

    /// <summary>A fresh start: no objects or saved prefs, a 1280 x 720 screen, quality level 2.</summary>
    public static void Reset()
    {
        // Engine.Reset clears objects, prefs and clocks first; the settings below are applied on
        // top of that clean state.
        Engine.Reset();
        Engine.FrameLength = 0.02f;
        Screen.width = 1280;
        Screen.height = 720;
        QualitySettings.SetQualityLevel(2, true);
        // Registration only stores the builders; nothing is built until Engine.Load or a scene
        // change calls one.
        Engine.Register("Logo", LogoScene);
        Engine.Register("Menu", MenuScene);
        Engine.Register("scene00", RoundScene);
    }

    public static void LogoScene()
    {
        GameObject logo = Make("Logo", 640, 360);
        // The logo starts fully transparent (alpha 0) at the centre of the 1280 x 720 screen.
        logo.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        logo.AddComponent<Logo>();
    }

    public static void MenuScene()
    {
        GameObject canvas = Make("Canvas", 640, 360);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<FPSController>();
        // A bare object with no Image, unlike those made by Make.
        new GameObject("StayAlive").AddComponent<StayAlive>();
        Make("Startbutton", 640, 360).AddComponent<Startbutton>();
        GameObject quit = Make("QuitButton", 1200, 60);
        // The quit button calls QuitOnClick.Quit through its PointerClick entry.
        On(quit, EventTriggerType.PointerClick, quit.AddComponent<QuitOnClick>().Quit);

        // The options panel waits off screen until the options button slides it in.
        GameObject marker = new GameObject("OptionsMarker");
        marker.transform.position = new Vector3(640, 360, 0);
        // At x 3200 the panel lies well right of the 1280-wide screen; MoveBack gets the centred
        // marker as its end point.
        GameObject panel = Make("Options", 3200, 360);
        MoveBack move = panel.AddComponent<MoveBack>();
        move.endMarker = marker.transform;
        On(Make("OptionsButton", 80, 60), EventTriggerType.PointerClick, move.Move);

        OptionMenu menu = panel.AddComponent<OptionMenu>();
        // Each Choice below returns a button and its transparent "yes" overlay, and both call the
        // same toggle method of OptionMenu.
        menu.lite_image = Make("lite_image", 0, 300, panel.transform, false);
        (menu.RegenbogenHintergrund, menu.RegenbogenHintergrundyes) = Choice("Regenbogen", -300, 200, panel, menu.ChooseRegenbogen);
        (menu.RetroHintergrund, menu.RetroHintergrundyes) = Choice("Retro", 0, 200, panel, menu.ChooseRetro);
        (menu.AbstractHintergrund, menu.AbstracHintergrundyes) = Choice("Abstract", 300, 200, panel, menu.ChooseAbstract);
        (menu.Formen, menu.Formenyes) = Choice("Formen", -400, 50, panel, menu.ChangeFormen);
        (menu.abc, menu.abcyes) = Choice("abc", -200, 50, panel, menu.Changeabc);
        (menu.Tierköpfe, menu.Tierköpfeyes) = Choice("Tierköpfe", 0, 50, panel, menu.ChangeTierköpfe);
        (menu.Food, menu.Foodyes) = Choice("Food", 200, 50, panel, menu.ChangeFood);
        (menu.Toys, menu.Toysyes) = Choice("Toys", 400, 50, panel, menu.ChangeToys);
        Slider sound = Make("SoundSlider", 0, -100, panel.transform).AddComponent<Slider>();
        // The starting value is set before the listener is attached, so setting it doesn't reach
        // OptionMenu.
        sound.value = 1;
        sound.onValueChanged.AddListener(menu.ChangeSoundSlider);
        Slider snap = Make("SnapSlider", 0, -200, panel.transform).AddComponent<Slider>();
        snap.value = 3;
        snap.onValueChanged.AddListener(menu.ChangeSnapSlider);
        menu.SnapImage = Make("SnapImage", 300, -200, panel.transform);
        // Six sprites named snap10 to snap150; the image starts on index 2, snap50.
        menu.SnapSprites = new[] { 10, 30, 50, 70, 100, 150 }.Select(d => new Sprite("snap" + d)).ToArray();
        menu.SnapImage.GetComponent<Image>().sprite = menu.SnapSprites[2];
    }

    public static void RoundScene()
    {
        GameObject canvas = Make("Canvas", 640, 360);
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<FPSController>();
        GameObject prefabs = new GameObject("Prefabs");
        // An inactive parent keeps its children inactive in the hierarchy, so the templates under
        // it never get Update or coroutines.
        prefabs.SetActive(false);
        GameObject stayAlive = new GameObject("StayAlive");
        stayAlive.AddComponent<StayAlive>();
        stayAlive.SetActive(false);

        GameObject manager = new GameObject("ManageDragAndDrop");
        ManageDragAndDrop round = manager.AddComponent<ManageDragAndDrop>();
        manager.AddComponent<AudioSource>();
        round.MaxImage = Pieces;
        round.SAlive = stayAlive;
        // myAudioClips is private, so it is filled by reflection; the order is wrong, correct,
        // done, spawn, each with its own length in seconds.
        typeof(ManageDragAndDrop).GetField("myAudioClips", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(round,
            new[] { new AudioClip("wrong", 0.5f), new AudioClip("correct", 0.5f), new AudioClip("done", 2f), new AudioClip("spawn", 0.3f) });
        // Art gives stone0 to stone19; each set below is named the same way.
        round.StonesSprites = Art("stone", 20);
        round.AnimalSprites = Art("animal", 6);
        round.LetterSprites = Art("letter", 6);
        round.FoodSprites = Art("food", 6);
        round.ToySprites = Art("toy", 6);
        // The backgrounds start inactive, waiting for the round's scripts to switch them on.
        round.RegenbogenHintergrund = Make("RegenbogenHintergrund", 640, 360, null, false);
        round.RetroHintergrund = Make("RetroHintergrund", 640, 360, null, false);
        round.AbstractHintergrund = Make("AbstractHintergrund", 640, 360, null, false);
        round.lite_image = Make("lite_image", 640, 700, null, false);

        // The home spot, where each piece grows in and slides back to.
        GameObject home = Make("Image", 640, 150);
        // The home spot gets MyOutline with a material named "outline" and a BaseMeshEffect that
        // starts disabled.
        home.AddComponent<MyOutline>().newmat = new Material { name = "outline" };
        home.AddComponent<BaseMeshEffect>().enabled = false;
        // One Sparkle template is shared by every placeholder and by the firework spawner further
        // down.
        Rigidbody2D sparkle = Prefab("Sparkle", prefabs);
        for (int i = 1; i <= Pieces; i++)
        {
            // Pieces wait below the screen until they are offered.
            GameObject piece = Make("Image" + i, 640, -300);
            On(piece, EventTriggerType.PointerDown, round.OnClick);
            On(piece, EventTriggerType.Drag, round.Drag);
            On(piece, EventTriggerType.PointerUp, round.OnClickdown);
            // These four entries are fired in the order Program's drag command sends: PointerDown,
            // Drag, PointerUp, EndDrag.
            On(piece, EventTriggerType.EndDrag, round.Drop);
            // The x is 640 + (i - 2.5) * 250, giving 265, 515, 765 and 1015 for pieces 1 to 4,
            // spaced evenly about the screen centre at height 450.
            GameObject placeholder = Make("placeholder" + i, 640 + (i - 2.5f) * 250, 450);
            // The tags are match1 to match4, one per placeholder number.
            placeholder.tag = "match" + i;
            // A dark silhouette until its piece is placed.
            placeholder.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
            placeholder.AddComponent<SparkleSpawn>().Sparkle = sparkle;
        }

        // The preview strip: Screen<n> centres preview n and reports that page (the call the round
        // ignores), and a click on a preview picks its game.
        round.ScrollSnap = Make("ScrollSnap", 640, 620);
        for (int n = 0; n <= 6; n++)
        {
            // The for variable is a single variable shared by all iterations, so each lambda needs
            // this copy; without it every preview would pass 7.
            int game = n;
            On(Make("Preview" + n, 200 * n, 0, round.ScrollSnap.transform), EventTriggerType.PointerClick, () => round.SetRandomGame(game));
            var screen = new UnityEvent();
            // ScrollSnap moves to x = 640 - 200n, so preview n, at local x 200n, lands at 640. For
            // n = 2, ScrollSnap goes to 240 and the preview to 640.
            screen.AddListener(() => round.ScrollSnap.transform.position = new Vector3(640 - 200 * game, 620, 0));
            screen.AddListener(() => round.SetRandomGame(game));
            // Screen0 to Screen6 are public fields, found by GetField without flags.
            typeof(ManageDragAndDrop).GetField("Screen" + n).SetValue(round, screen);
        }

        foreach (string name in new[] { "Girlande", "PinataBunker", "BonBonBunker", "BonBonStopBoden", "BonBonStopLinks", "BonBonStopRechts" })
        {
            Make(name, 0, 0);
        }
        // Find can see Girlande because it was just made active at the root.
        GameObject.Find("Girlande").transform.position = new Vector3(320, 750, 0);
        // The back panel sits off screen at x 3200; a click on it calls KillText.
        GameObject panelBack = Make("HintergrundPanel", 3200, 0);
        PanelScript panel = Make("Panel", 640, 360).AddComponent<PanelScript>();
        panel.myText = Make("PanelText", 0, 0, panel.transform).AddComponent<Text>();
        panel.myText.text = "Los geht's!";
        On(panelBack, EventTriggerType.PointerClick, panel.KillText);

        round.StarBackground = Make("StarBackground", 640, 360, null, false);
        Make("Moon", 0, 0, round.StarBackground.transform).AddComponent<Moon>();
        round.KonfettiRegen = Make("KonfettiRegen", 0, 0, null, false);
        // Konfetti gets a Rigidbody2D plus an AudioSource playing "plopp" and a Konfetti script.
        Rigidbody2D konfetti = Prefab("Konfetti", prefabs, typeof(AudioSource), typeof(Konfetti));
        konfetti.GetComponent<AudioSource>().clip = new AudioClip("plopp", 0.3f);
        konfetti.GetComponent<Konfetti>().RandomSprites = Art("konfetti", 3);
        round.KonfettiRegen.AddComponent<KonfettiRegen>().Konfetti = konfetti;
        On(konfetti.gameObject, EventTriggerType.PointerClick, konfetti.GetComponent<Konfetti>().Platz);
        // Being a child of the inactive KonfettiRegen, WinRainRegen runs only once that object is
        // switched on.
        Make("WinRainRegen", 0, 0, round.KonfettiRegen.transform).AddComponent<WinRainRegen>().WinRain = Prefab("WinRain", prefabs, typeof(WinRain));
        // The same BonBon template feeds both BonBonRegen and the Pinata below.
        Rigidbody2D bonBon = BonBonPrefab(prefabs);
        Make("BonBonRegen", 0, 0, round.KonfettiRegen.transform).AddComponent<BonBonRegen>().BonBons = bonBon;
        Make("Luftschlangen", 300, 100, round.KonfettiRegen.transform).AddComponent<Luftschlangen>().RandomSprites = Art("luftschlange", 3);
        Make("LuftschlangenKonfetti", 980, 100, round.KonfettiRegen.transform).AddComponent<LuftschlangenKonfetti>().RandomSprites = Art("luftschlange", 3);

        GameObject starManager = Manager("StarManager", out round.StarManager);
        StarsSpawn stars = starManager.AddComponent<StarsSpawn>();
        stars.StarsSpawner = starManager.transform;
        stars.StarBackground = round.StarBackground;
        stars.Star = Prefab("Star", prefabs, typeof(AudioSource), typeof(AudioSource), typeof(Star_new));
        // GetComponents returns the sources in the order they were added, so [0] is the first
        // AudioSource type given to Prefab, set to "plopp", and [1] is "sterne".
        AudioSource[] starSounds = stars.Star.GetComponents<AudioSource>();
        starSounds[0].clip = new AudioClip("plopp", 0.4f);
        starSounds[1].clip = new AudioClip("sterne", 1.5f);
        // Dust is an inactive child of the star template, so copies of the star carry it too.
        stars.Star.GetComponent<Star_new>().Dust = Make("Dust", 0, 0, stars.Star.transform, false);
        On(stars.Star.gameObject, EventTriggerType.PointerClick, stars.Star.GetComponent<Star_new>().Platz);

        FeuerwerkSpawn feuerwerk = Manager("FeuerwerkManager", out round.FeuerwerkManager).AddComponent<FeuerwerkSpawn>();
        feuerwerk.StarBackground = round.StarBackground;
        feuerwerk.Rakete = Prefab("Rakete", prefabs);
        feuerwerk.Sparkle = sparkle;

        Rigidbody2D pinata = Prefab("Pinata", prefabs, typeof(AudioSource), typeof(Pinata));
        Pinata pinataScript = pinata.GetComponent<Pinata>();
        (pinataScript.Pinata_1, pinataScript.Pinata_2, pinataScript.Pinata_3, pinataScript.Pinata_4) = (Art("pinataA", 5), Art("pinataB", 5), Art("pinataC", 5), Art("pinataD", 5));
        pinataScript.BonBon = bonBon;
        pinataScript.Explosion = Prefab("Explosion", prefabs, typeof(Explosion));
        On(pinata.gameObject, EventTriggerType.PointerClick, pinataScript.Hit);
        Manager("PinataManager", out round.PinataManager).AddComponent<PinataManager>().Pinata = pinata;

        // Their scripts are not in this source: they stay empty.
        Manager("RocketManager", out round.RocketManager);
        Manager("BalloonManager", out round.BalloonManager);
        Manager("CarManager", out round.CarManager);
        Manager("WaterBalloon", out round.WaterBalloon);
    }

    static Rigidbody2D BonBonPrefab(GameObject prefabs)
    {
        // The BonBon template carries two colliders, an AudioSource, a BonBon script and a Drag
        // script besides its Rigidbody2D.
        Rigidbody2D bonBon = Prefab("BonBon", prefabs, typeof(CircleCollider2D), typeof(CapsuleCollider2D), typeof(AudioSource), typeof(BonBon), typeof(Drag));
        BonBon candy = bonBon.GetComponent<BonBon>();
        candy.RandomSprites = Art("bruch", 3);
        candy.LollySprites = Art("lolly", 2);
        candy.ZuckerstangenSprites = Art("zuckerstange", 2);
        (candy.WhiteSmall, candy.WhiteLarge, candy.Jelly, candy.Smarti, candy.Raute) = (new Sprite("whiteSmall"), new Sprite("whiteLarge"), new Sprite("jelly"), new Sprite("smarti"), new Sprite("raute"));
        bonBon.GetComponent<AudioSource>().clip = new AudioClip("knack", 0.3f);
        On(bonBon.gameObject, EventTriggerType.PointerClick, candy.Platz);
        return bonBon;
    }

    static GameObject Manager(string name, out GameObject field)
    {
        // The out field is assigned before the object is returned, so the round's field and the
        // caller's value are the same inactive object.
        field = new GameObject(name);
        field.SetActive(false);
        return field;
    }

    /// <summary>A piece kept under the inactive prefab parent, so it never runs itself.</summary>
    static Rigidbody2D Prefab(string name, GameObject prefabs, params System.Type[] components)
    {
        // It is parented under the inactive Prefabs object, so it is inactive in the hierarchy.
        GameObject prefab = Make(name, 0, 0, prefabs.transform);
        // The Rigidbody2D is what callers receive; they reach the other components added below
        // through GetComponent on it.
        Rigidbody2D body = prefab.AddComponent<Rigidbody2D>();
        foreach (System.Type type in components)
        {
            prefab.AddComponent(type);
        }
        return body;
    }

    /// <summary>A UI object with a blank sprite of its own name.</summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name, typeof(RectTransform), typeof(Image));
        gameObject.GetComponent<Image>().sprite = new Sprite(name);
        // With worldPositionStays false, x and y become offsets from the parent, or from the
        // origin when parent is null.
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        if (!active)
        {
            // Deactivation comes after parenting and positioning, so the object is placed
            // correctly while inactive.
            gameObject.SetActive(false);
        }
        return gameObject;
    }

    static (GameObject, GameObject) Choice(string name, float x, float y, GameObject panel, UnityAction toggle)
    {
        GameObject button = Make(name, x, y, panel.transform);
        GameObject yes = Make(name + "yes", 0, 0, button.transform);
        // The "yes" overlay sits at its button's centre and starts transparent.
        yes.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        On(button, EventTriggerType.PointerClick, toggle);
        On(yes, EventTriggerType.PointerClick, toggle);
        return (button, yes);
    }

    static Sprite[] Art(string name, int count)
    {
        // Names run from name0 to name(count-1); Art("lolly", 2) gives lolly0 and lolly1.
        return Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();
    }

    static void On(GameObject target, EventTriggerType type, UnityAction call)
    {
        // An existing EventTrigger is reused, so one object collects every entry added to it;
        // calling On twice for the same event adds two entries.
        EventTrigger trigger = target.GetComponent<EventTrigger>() ?? target.AddComponent<EventTrigger>();
        var entry = new EventTrigger.Entry { eventID = type };
        entry.callback.AddListener(call);
        trigger.triggers.Add(entry);
    }
}

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through its own commands, as a user of the example does.
/// </summary>
static class Play
{
    static StringWriter output;

    /// <summary>What the scripts printed since the start.</summary>
    public static string Output => output.ToString();

    public static void Start(string scene, Action before = null)
    {
        output = new StringWriter();
        Console.SetOut(output);
        Scenes.Reset();
        before?.Invoke();
        Engine.Load(scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    public static void Wait(float seconds) => Engine.Run(seconds);

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

    public static bool Exists(GameObject gameObject) => Engine.All().Contains(gameObject);

    public static GameObject[] All(string name) => Engine.All().Where(g => g.name == name && g.activeInHierarchy).ToArray();

    public static ManageDragAndDrop Round => Get<ManageDragAndDrop>("ManageDragAndDrop");

    /// <summary>The number of the piece waiting at the home spot.</summary>
    public static int Offered() => Enumerable.Range(1, Scenes.Pieces).Single(n => Vector3.Distance(Find("Image" + n).transform.position, Find("Image").transform.position) == 0);

    public static void DragTo(int piece, Vector3 spot) => Do(string.Format(CultureInfo.InvariantCulture, "drag Image{0} {1} {2}", piece, spot.x, spot.y));

    public static void PlaceOffered()
    {
        int piece = Offered();
        DragTo(piece, Find("placeholder" + piece).transform.position);
    }

    /// <summary>Picks the mini-game from the preview strip and places every piece.</summary>
    public static void FinishRound(int game)
    {
        Start("scene00");
        Wait(2);
        Do("click Preview" + game);
        for (int i = 1; i < Scenes.Pieces; i++)
        {
            PlaceOffered();
            Wait(2);
        }
        PlaceOffered();
    }

    public static float Alpha(string name) => Get<Image>(name).color.a;
}

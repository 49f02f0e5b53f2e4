/*
 * Plays rounds of scene00 through Play and checks the deal, snapping, wrong drops, idle blinking,
 * saved settings, the end of a round, the mini-game pick, the outline flash and the panel text.
 * Pieces are Image1 to ImageN, each matched by a placeholder with the same number. Play.Offered
 * finds the piece standing on the object named Image, and after a correct drop another piece is
 * offered there. Tests that drag first wait 2 s, and preferences saved in Play.Start's setup
 * action are read when the scene loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// The x scale stands for a piece's size in the growth and blink checks.
    /// </summary>
    static float Scale(int piece) => Play.Find("Image" + piece).transform.localScale.x;

    [Fact]
    public void Round_DealsPiecesAndSnapsTheOfferedOneOntoItsPlaceholder()
    {
        Play.Start("scene00");
        Play.Wait(2);
        // Every piece must get a different sprite, and its placeholder must show that same sprite.
        Sprite[] sprites = Enumerable.Range(1, Scenes.Pieces).Select(n => Play.Get<Image>("Image" + n).sprite).ToArray();
        Assert.Equal(Scenes.Pieces, sprites.Distinct().Count());
        Assert.All(Enumerable.Range(1, Scenes.Pieces), n => Assert.Same(sprites[n - 1], Play.Get<Image>("placeholder" + n).sprite));

        int piece = Play.Offered();
        GameObject placeholder = Play.Find("placeholder" + piece);
        Play.PlaceOffered();
        // A correct drop lands exactly on the placeholder and disables the piece's image and
        // trigger. The placeholder turns white, holds 5 children and the correct sound plays.
        Assert.Equal(placeholder.transform.position, Play.Find("Image" + piece).transform.position);
        Assert.False(Play.Get<Image>("Image" + piece).enabled);
        Assert.False(Play.Get<EventTrigger>("Image" + piece).enabled);
        Assert.Equal(Color.white, placeholder.GetComponent<Image>().color);
        Assert.Equal(5, placeholder.transform.childCount);
        Assert.Equal("correct", Play.Round.GetComponent<AudioSource>().lastPlayed.name);

        // By 1.3 s after the drop a different piece is offered.
        Play.Wait(1.3f);
        int next = Play.Offered();
        Assert.NotEqual(piece, next);
        float growing = Scale(next);
        Play.Wait(0.7f);
        // Midway through its growth the next piece is at least 0.01 and at least 0.1 below its
        // final size. That final size is 0.82 times 0.95, so 0.779.
        Assert.InRange(growing, 0.01f, Scale(next) - 0.1f);
        Assert.Equal(0.82f * 0.95f, Scale(next), 4);
    }

    [Fact]
    public void Round_AWrongDropSlidesBackWhileAMatchFurtherOnSnaps()
    {
        // A saved distance of 150 lets a drop 100 away from a placeholder count as near it.
        Play.Start("scene00", () => PlayerPrefs.SetInt("Snapdistance", 150));
        Play.Wait(2);
        int piece = Play.Offered();
        // The wrong placeholder is the neighbour below, or above when the piece is 1.
        int wrong = piece > 1 ? piece - 1 : piece + 1;
        Vector3 home = Play.Find("Image").transform.position;
        Vector3 spot = Play.Find("placeholder" + wrong).transform.position + new Vector3(0, 100, 0);
        Play.DragTo(piece, spot);
        // The refused piece first stays where it was dropped, then within 0.2 s it is back home.
        Assert.Equal(spot, Play.Find("Image" + piece).transform.position);
        Assert.Equal("wrong", Play.Round.GetComponent<AudioSource>().lastPlayed.name);
        Play.Wait(0.2f);
        Assert.Equal(home, Play.Find("Image" + piece).transform.position);

        Vector3 target = Play.Find("placeholder" + piece).transform.position;
        Vector3 between = (Play.Find("placeholder" + wrong).transform.position + target) * 0.5f;
        // A drop halfway between the wrong placeholder and the right one must snap onto the right
        // one.
        Play.DragTo(piece, between);
        Assert.Equal(target, Play.Find("Image" + piece).transform.position);
        Assert.Equal("correct", Play.Round.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void Round_AnIdlePieceBlinksAfter10Seconds()
    {
        Play.Start("scene00");
        Play.Wait(2);
        int piece = Play.Offered();
        Play.Wait(9);
        // At 9 s after the offer the piece is still at its rest size of 0.779.
        Assert.Equal(0.82f * 0.95f, Scale(piece), 4);
        // Samples 1.5 s at 0.02 s steps. The blink peak must be 5 percent above rest, 0.779 times
        // 1.05, so 0.81795.
        float largest = Enumerable.Range(0, 75).Select(_ => { Play.Wait(0.02f); return Scale(piece); }).Max();
        Assert.Equal(0.82f * 0.95f * 1.05f, largest, 4);
    }

    [Fact]
    public void Round_ReadsSavedSettingsAndFallsBackOnAFirstRun()
    {
        // With nothing saved the round falls back to Regenbogen and stone pieces, and it saves
        // those choices as Background and Gamemode1.
        Play.Start("scene00");
        Play.Wait(0.1f);
        Assert.NotNull(Play.Find("RegenbogenHintergrund"));
        Assert.StartsWith("stone", Play.Get<Image>("placeholder1").sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("Background"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gamemode1"));

        // Background2 and Gamemode4 must bring the Abstract background and food pieces, and with
        // food the placeholders are scaled to 0.78.
        Play.Start("scene00", () =>
        {
            PlayerPrefs.SetInt("Background2", 1);
            PlayerPrefs.SetInt("Gamemode4", 1);
        });
        Play.Wait(0.1f);
        Assert.NotNull(Play.Find("AbstractHintergrund"));
        Assert.Null(Play.Find("RegenbogenHintergrund"));
        Assert.StartsWith("food", Play.Get<Image>("placeholder1").sprite.name);
        Assert.Equal(0.78f, Play.Find("placeholder1").transform.localScale.x, 4);
    }

    [Fact]
    public void RoundEnd_CountsTheGameAndSwitchesOnThePickedMiniGameAfter4Point2Seconds()
    {
        // FinishRound picks preview 3 and places every piece.
        Play.FinishRound(3);
        // The round counts one played game, records game 3 in StayAlive, plays done, starts
        // confetti and hides the strip.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayedGames"));
        Assert.Equal(3, Play.Get<StayAlive>("StayAlive").LastMiniGame);
        Assert.Equal("done", Play.Round.GetComponent<AudioSource>().lastPlayed.name);
        Assert.NotNull(Play.Find("KonfettiRegen"));
        Assert.Null(Play.Find("ScrollSnap"));
        // At 4.1 s only the star background is up; by 4.3 s the FeuerwerkManager has appeared and
        // the confetti and Regenbogen background are gone.
        Play.Wait(4.1f);
        Assert.NotNull(Play.Find("StarBackground"));
        Assert.Null(Play.Find("FeuerwerkManager"));
        Play.Wait(0.2f);
        Assert.NotNull(Play.Find("FeuerwerkManager"));
        Assert.Null(Play.Find("KonfettiRegen"));
        Assert.Null(Play.Find("RegenbogenHintergrund"));
    }

    [Fact]
    public void MiniGamePick_ShowsOnTheStripWhoseReportIsIgnoredAndAPlayerClickChangesIt()
    {
        Play.Start("scene00");
        Play.Wait(0.1f);
        int pick = Play.Round.RandomGame;
        Play.Wait(1);
        // The strip centres the pick at 200 per preview, so pick 2 puts it at x 640 minus 400,
        // which is 240.
        Assert.Equal(640 - 200 * pick, Play.Find("ScrollSnap").transform.position.x);
        Assert.Contains("Invoke canceled !, RandomGame = " + pick, Play.Output);
        // Adding 1 modulo 7 gives another of the seven games and wraps 6 to 0.
        int other = (pick + 1) % 7;
        Play.Do("click Preview" + other);
        Assert.Equal(other, Play.Round.RandomGame);
    }

    [Fact]
    public void MiniGamePick_DiffersFromTheLastOne()
    {
        Play.Start("scene00");
        Play.Wait(0.1f);
        StayAlive settings = Play.Get<StayAlive>("StayAlive");
        for (int i = 0; i < 30; i++)
        {
            // Sets the last game before each reload. Thirty reloads cover each of 0 to 6 at least
            // four times, and every pick must differ from the last.
            settings.LastMiniGame = i % 7;
            Play.Do("load scene00");
            Play.Wait(0.02f);
            Assert.NotEqual(i % 7, Play.Round.RandomGame);
        }
    }

    [Fact]
    public void Outline_FlashesAWhileStartcloneAndGoesWithKillclone()
    {
        Play.Start("scene00");
        Play.Wait(0.1f);
        // startclone must add an outline clone as a child of Image, using MyOutline's newmat as
        // its material.
        Play.Do("set Image MyOutline startclone true");
        Play.Wait(0.1f);
        GameObject clone = Play.Find("Image(Clone)");
        Assert.Same(Play.Find("Image").transform, clone.transform.parent);
        Assert.True(clone.GetComponent<BaseMeshEffect>().enabled);
        Material material = clone.GetComponent<Image>().material;
        Assert.Same(Play.Get<MyOutline>("Image").newmat, material);
        // Samples the alpha for 4 s: it must peak between 0.45 and 0.5 and reach 0.
        float[] alphas = Enumerable.Range(0, 200).Select(_ => { Play.Wait(0.02f); return material.color.a; }).ToArray();
        Assert.InRange(alphas.Max(), 0.45f, 0.5f);
        Assert.Equal(0f, alphas.Min());
        Play.Do("set Image MyOutline killclone true");
        Play.Wait(0.1f);
        // Exists checks Engine's full object list, so killclone must have removed the clone
        // outright.
        Assert.False(Play.Exists(clone));
        // With a 1.2 s pulse no fixed step lands on the low point exactly; the flashing starts anyway.
        Play.Start("scene00");
        Play.Wait(0.1f);
        // The duration is set before startclone so the clone flashes with the 1.2 s pulse.
        Play.Do("set Image MyOutline duration 1.2", "set Image MyOutline startclone true");
        Play.Wait(3.5f);
        Assert.InRange(Play.Get<MyOutline>("Image").newmat.color.a, 0.45f, 0.5f);
    }

    [Fact]
    public void Panel_TypesItsTextHidesItAndKillTextClearsIt()
    {
        Play.Start("scene00");
        // At 3 s the text is still being typed: a start of "Los geht's!" 1 to 10 characters long.
        Play.Wait(3);
        string typed = Play.Get<Text>("PanelText").text;
        Assert.StartsWith(typed, "Los geht's!");
        Assert.InRange(typed.Length, 1, 10);
        Play.Wait(3);
        // By 6 s the text is complete and the panel stands at the origin with its textPanel
        // sprite.
        Assert.Equal("Los geht's!", Play.Get<Text>("PanelText").text);
        Assert.Equal(new Vector3(0, 0, 0), Play.Find("HintergrundPanel").transform.position);
        Assert.Equal("textPanel", Play.Get<Image>("HintergrundPanel").sprite.name);
        Play.Wait(4.2f);
        // At 10.2 s the panel has slid to x 3200, and 8 s later the text is unchanged and no
        // exception was printed.
        Assert.Equal(3200f, Play.Find("HintergrundPanel").transform.position.x);
        Play.Wait(8);
        Assert.Equal("Los geht's!", Play.Get<Text>("PanelText").text);
        Assert.DoesNotContain("Exception", Play.Output);
        // A click on the panel clears the text.
        Play.Do("click HintergrundPanel");
        Assert.Equal("", Play.Get<Text>("PanelText").text);
        // KillText during the 4 s wait ends the wait too, so the retyped text is not cleared again.
        Play.Start("scene00");
        Play.Wait(6);
        Play.Do("click HintergrundPanel");
        Play.Wait(4);
        // Four seconds after the click at 6 s, the retyping has reached "Los geh", seven
        // characters.
        Assert.Equal("Los geh", Play.Get<Text>("PanelText").text);
    }
}

/*
 * These tests check the effects that follow a finished round by driving the shared static Play
 * helper: FinishRound starts a round with a game number, Wait advances simulated time, and Do
 * sends clicks and touches. Each test then looks up cloned objects by name and checks their count,
 * spawn positions, motion, pictures and response to taps. Spawns samples new clones every 0.02
 * seconds so that spacing and spawn order can be checked. A test that must see the next round load
 * first keeps Play.Round and later asserts that it was replaced.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CelebrationTests
{
    const int Stars = 0, Fireworks = 3, Pinata = 4;

    /// <summary>
    /// The 4.3-second wait means a mini-game's checks start after that delay; the pinata test below
    /// waits only 4.26 seconds to catch the moment before the pinata takes hits.
    /// </summary>
    static void MiniGame(int game)
    {
        Play.FinishRound(game);
        Play.Wait(4.3f);
    }

    /// <summary>The x of each new object of that name, as it first appears, frame by frame.</summary>
    static List<float> Spawns(string name, float seconds)
    {
        // HashSet.Add returns true only the first time it sees an object, so each clone is
        // recorded once, at the frame it first appears, in the order Play.All lists it.
        var seen = new HashSet<GameObject>();
        var xs = new List<float>();
        // The frame count is seconds / 0.02, for example 1.5 s gives about 75 frames and 11 s
        // about 550.
        for (int i = 0; i < seconds / 0.02f; i++)
        {
            Play.Wait(0.02f);
            foreach (GameObject spawned in Play.All(name).Where(seen.Add))
            {
                xs.Add(spawned.transform.position.x);
            }
        }
        return xs;
    }

    [Fact]
    public void Confetti_FallsInBatchesOfFiveAndBurstsOnATap()
    {
        Play.FinishRound(0);
        Play.Wait(0.3f);
        GameObject[] pieces = Play.All("Konfetti(Clone)");
        // Ten pieces after 0.3 s means two batches of five.
        Assert.Equal(10, pieces.Length);
        Transform piece = pieces[0].transform;
        Vector3 before = piece.position;
        Play.Wait(0.1f);
        // A fall of 17.5 to 27.5 units in 0.1 s means a speed of about 175 to 275 units per
        // second.
        Assert.InRange(before.y - piece.position.y, 5 * 3.5f, 5 * 5.5f);
        Assert.NotEqual(0f, piece.eulerAngles.z);
        Play.Do("click Konfetti(Clone)");
        Assert.Equal(1.2f, piece.localScale.y, 4);
        Assert.Equal("plopp", piece.GetComponent<AudioSource>().lastPlayed.name);
        Play.Wait(1.5f);
        Assert.False(Play.Exists(piece.gameObject));
    }

    [Fact]
    public void WinRain_DropsTheRoundsPicturesAtNineSpreadColumns()
    {
        Play.FinishRound(0);
        List<float> xs = Spawns("WinRain(Clone)", 1.5f);
        // Dividing x by 128 and rounding gives a column number, so x = 256 is column 2; the first
        // nine spawns must use the nine columns in exactly this spread order.
        Assert.Equal(new[] { 2, 7, 4, 1, 9, 6, 3, 8, 5 }, xs.Take(9).Select(x => (int)Math.Round(x / 128)));
        Assert.All(Play.All("WinRain(Clone)"), w => Assert.StartsWith("stone", w.GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void Streamers_RiseThenFallAndDrift()
    {
        Play.FinishRound(0);
        Transform[] streamers = { Play.Find("Luftschlangen").transform, Play.Find("LuftschlangenKonfetti").transform };
        Vector3[] start = streamers.Select(s => s.position).ToArray();
        float[] highest = start.Select(p => p.y).ToArray();
        for (int frame = 0; frame < 25; frame++)
        {
            Play.Wait(0.02f);
            highest = highest.Zip(streamers, (h, s) => Math.Max(h, s.position.y)).ToArray();
        }
        Play.Wait(0.5f);
        for (int i = 0; i < streamers.Length; i++)
        {
            // The peak is tracked over 25 frames (0.5 s); each streamer must climb over 50 above
            // its start, then within another 0.5 s fall over 50 below that peak and drift over 30
            // sideways.
            Assert.True(highest[i] > start[i].y + 50);
            Assert.True(streamers[i].position.y < highest[i] - 50);
            Assert.True(Math.Abs(streamers[i].position.x - start[i].x) > 30);
        }
    }

    [Fact]
    public void CandyRain_DropsEightKindsThatDriftThenFreezeAndBurstOnATap()
    {
        Play.FinishRound(0);
        Play.Wait(0.3f);
        Transform candy = Play.All("BonBon(Clone)")[0].transform;
        Vector3 before = candy.position;
        Play.Do("click BonBon(Clone)");
        Assert.Equal(1.2f, candy.localScale.y, 4);
        Assert.Equal("knack", candy.GetComponent<AudioSource>().lastPlayed.name);
        Play.Wait(0.1f);
        // A tapped candy is pushed sideways by more than 50 units within 0.1 s.
        Assert.True(Math.Abs(candy.position.x - before.x) > 50);

        Play.Wait(3.5f);
        Rigidbody2D settled = Play.All("BonBon(Clone)")[1].GetComponent<Rigidbody2D>();
        Assert.Equal(RigidbodyType2D.Static, settled.bodyType);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, settled.constraints);
        // TrimEnd strips trailing 0, 1 and 2 from sprite names, so the variants of one kind count
        // as one; at least seven of the eight kinds must appear.
        var kinds = Play.All("BonBon(Clone)").Select(b => b.GetComponent<Image>().sprite.name.TrimEnd('0', '1', '2')).Distinct();
        Assert.True(kinds.Count() >= 7);
    }

    [Fact]
    public void Drag_AFingerMovesTheCandyUnderIt()
    {
        Play.FinishRound(0);
        Play.Wait(2.5f);
        // OverlapPoint returns the first collider containing the point, so only a candy whose own
        // collider is found at its centre can be picked up by a touch there.
        GameObject candy = Play.All("BonBon(Clone)").First(b => Physics2D.OverlapPoint(Center(b)) == b.GetComponent<Collider2D>());
        Vector3 start = candy.transform.position;
        Vector2 finger = Center(candy);
        Play.Do(Touch("began", finger.x, finger.y), Touch("moved", finger.x + 5, finger.y + 5));
        // The candy must follow the finger's (5, 5) move to within 0.001.
        Assert.True(Vector3.Distance(start + new Vector3(5, 5, 0), candy.transform.position) < 0.001f);
        Play.Do(Touch("ended", finger.x + 5, finger.y + 5));
        Assert.Equal(2f, candy.GetComponent<Rigidbody2D>().gravityScale);
    }

    /// <summary>
    /// Adding the collider offset to the position gives the same point as the stub's
    /// Collider2D.center.
    /// </summary>
    static Vector2 Center(GameObject candy) => candy.transform.position + (Vector3)candy.GetComponent<CircleCollider2D>().offset;

    /// <summary>
    /// The invariant culture keeps a decimal point in the coordinates whatever the machine's
    /// locale.
    /// </summary>
    static string Touch(string phase, float x, float y) => string.Format(CultureInfo.InvariantCulture, "touch {0} {1} {2}", phase, x, y);

    [Fact]
    public void Stars_RiseBurstOnATapWithTheMoonThenTheNextRoundLoads()
    {
        MiniGame(Stars);
        ManageDragAndDrop round = Play.Round;
        Play.Wait(1);
        Assert.InRange(Play.All("Star(Clone)").Length, 2, 3);
        Transform star = Play.All("Star(Clone)")[0].transform;
        float y = star.position.y;
        Play.Wait(0.02f);
        float rise = star.position.y - y;
        // A rise of 4 to 5.6 units per 0.02 s frame means 200 to 280 units per second.
        Assert.InRange(rise, 200 * 0.02f, 280 * 0.02f);
        Play.Do("click Star(Clone)");
        Assert.True(star.GetChild(0).gameObject.activeSelf);
        Assert.All(star.GetComponents<AudioSource>(), a => Assert.NotNull(a.lastPlayed));
        y = star.position.y;
        Play.Wait(0.02f);
        // After the tap the star climbs four times as fast, checked to one decimal place.
        Assert.Equal(4 * rise, star.position.y - y, 1);
        Play.Wait(4);
        Assert.InRange(Play.Find("Moon").transform.position.x, 192f, 194f);
        Play.Wait(7);
        Assert.NotSame(round, Play.Round);
        Assert.Null(Play.Find("StarManager"));
    }

    [Fact]
    public void Fireworks_ThirtySparklesAndARocketEvery0Point75SecondsFor10Seconds()
    {
        MiniGame(Fireworks);
        ManageDragAndDrop round = Play.Round;
        Assert.Equal(30, Play.All("Sparkle(Clone)").Count(s => s.transform.parent == Play.Find("FeuerwerkManager").transform));
        List<float> rockets = Spawns("Rakete(Clone)", 11);
        // A rocket every 0.75 s for 10 s gives 10 / 0.75, about 13.3, so 13 or 14 depending on
        // when the first one fires.
        Assert.InRange(rockets.Count, 13, 14);
        Play.Wait(1);
        Assert.NotSame(round, Play.Round);
    }

    [Fact]
    public void Spawns_RocketsStartAtLeast60ApartAndStarsAtLeast40()
    {
        MiniGame(Fireworks);
        List<float> rockets = Spawns("Rakete(Clone)", 9);
        // Each pair of consecutive spawns must lie at least 60 apart in x for rockets and 40 for
        // stars.
        Assert.All(rockets.Zip(rockets.Skip(1)), pair => Assert.True(Math.Abs(pair.First - pair.Second) >= 60));
        MiniGame(Stars);
        List<float> stars = Spawns("Star(Clone)", 6);
        Assert.All(stars.Zip(stars.Skip(1)), pair => Assert.True(Math.Abs(pair.First - pair.Second) >= 40));
    }

    static GameObject Newest(string name) => Play.All(name).Last();

    /// <summary>
    /// This sends PointerClick straight to the trigger, which ignores it while the trigger is
    /// disabled or destroyed or its object is inactive.
    /// </summary>
    static void Hit(GameObject pinata) => pinata.GetComponent<EventTrigger>().Deliver(EventTriggerType.PointerClick);

    static string Picture(GameObject pinata) => pinata.GetComponent<Image>().sprite.name;

    [Fact]
    public void Pinata_DropsInTakesHitsThrowsCandiesAndMakesWayForTheNext()
    {
        MiniGame(Pinata);
        ManageDragAndDrop round = Play.Round;
        Play.Wait(1);
        Assert.InRange(Play.Find("Girlande").transform.position.y, 582f, 590.4f);
        GameObject pinata = Newest("Pinata(Clone)");
        // The first seven characters of the sprite name identify the picture set, and the final
        // digit counts hits, so one click gives suffix 1 and three give 3.
        string set = Picture(pinata).Substring(0, 7);
        Play.Do("click Pinata(Clone)");
        Assert.Equal(set + "1", Picture(pinata));
        Assert.Single(Play.All("Explosion(Clone)"));
        Assert.Empty(Play.All("BonBon(Clone)"));
        Play.Do("click Pinata(Clone)", "click Pinata(Clone)");
        Assert.Equal(set + "3", Picture(pinata));
        Assert.InRange(Play.All("BonBon(Clone)").Length, 3, 5);
        Assert.All(Play.All("BonBon(Clone)"), b => Assert.Equal("BonBonBunker", b.transform.parent.gameObject.name));
        // Clicks 4 to 10 bring the total to ten hits, after which the trigger is off, the pinata
        // slides 250 units left in 0.5 s and a new one with another set appears.
        for (int i = 4; i <= 10; i++)
        {
            Play.Do("click Pinata(Clone)");
        }
        Assert.False(pinata.GetComponent<EventTrigger>().enabled);
        float x = pinata.transform.position.x;
        Play.Wait(0.5f);
        Assert.Equal(x - 250, pinata.transform.position.x, 1);
        Assert.NotSame(pinata, Newest("Pinata(Clone)"));
        Assert.NotEqual(set, Picture(Newest("Pinata(Clone)")).Substring(0, 7));
        Play.Wait(29);
        Assert.NotSame(round, Play.Round);
    }

    [Fact]
    public void Pinata_IgnoresClicksUntilDroppedAndNeverRepeatsAPicture()
    {
        Play.FinishRound(4);
        // 4.26 s is just short of MiniGame's 4.3 s, so this hit must leave the picture at suffix
        // 0.
        Play.Wait(4.26f);
        GameObject pinata = Newest("Pinata(Clone)");
        Hit(pinata);
        Assert.EndsWith("0", Picture(pinata));
        string last = null;
        // Twelve pinatas take ten hits each; only consecutive pinatas are compared, and each must
        // show a different set from the one before it.
        for (int i = 0; i < 12; i++)
        {
            Play.Wait(0.5f);
            pinata = Newest("Pinata(Clone)");
            string set = Picture(pinata).Substring(0, 7);
            Assert.NotEqual(last, set);
            last = set;
            for (int hit = 0; hit < 10; hit++)
            {
                Hit(pinata);
            }
        }
    }
}

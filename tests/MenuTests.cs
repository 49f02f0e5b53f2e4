/*
 * Drives the Logo and Menu scenes through Play's command helpers and checks what they leave in the
 * scene objects, PlayerPrefs and QualitySettings. Each test starts with Play.Start, which resets
 * the scenes and runs an optional setup action before the scene loads, so any preferences saved in
 * that action are what the scene reads at startup. Time moves only through Play.Wait, so the waits
 * between asserts set the timing windows under test. Play's state is static, and the assembly
 * setting in Play runs the tests one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Logo_FadesInOverOneSecondThenLoadsTheMenu()
    {
        Play.Start("Logo");
        Play.Wait(0.5f);
        // Halfway through a one second fade the alpha should be near 0.5, and the 0.45 to 0.55
        // band allows for frame steps.
        Assert.InRange(Play.Alpha("Logo"), 0.45f, 0.55f);
        Play.Wait(1.4f);
        Assert.True(Play.Alpha("Logo") >= 1f);
        // At 2.1 s in total the fade has ended and the Logo has given way to the menu.
        Play.Wait(0.2f);
        Assert.Null(Play.Find("Logo"));
        Assert.NotNull(Play.Find("Startbutton"));
    }

    [Fact]
    public void StartButton_Grows22StepsThenShrinks22()
    {
        Play.Start("Menu");
        // Takes 150 samples of the button's x scale, one every 0.02 s, for 3 s in all.
        var scales = Enumerable.Range(0, 150).Select(_ => { Play.Wait(0.02f); return Play.Find("Startbutton").transform.localScale.x; }).ToList();
        int top = scales.IndexOf(scales.Max());
        // The peak is 22 steps of 0.004 above 1, so 1.088, compared to 4 decimal places.
        Assert.Equal(1f + 22 * 0.004f, scales[top], 4);
        // After the peak the scale must come back down to exactly 1, not below it.
        Assert.Equal(1f, scales.Skip(top).Min(), 4);
    }

    [Fact]
    public void QuitButton_EndsTheProgram()
    {
        Play.Start("Menu");
        Play.Do("click QuitButton");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void Options_ShowSavedChoicesAndSaveEachChange()
    {
        // Saves one background, one picture set, a snap distance of 100 and a volume of 0.4 before
        // the menu reads them.
        Play.Start("Menu", () =>
        {
            PlayerPrefs.SetInt("Background1", 1);
            PlayerPrefs.SetInt("Gamemode3", 1);
            PlayerPrefs.SetInt("Snapdistance", 100);
            PlayerPrefs.SetFloat("SoundVolume", 0.4f);
        });
        Play.Wait(0.1f);
        // Saved choices show at full alpha and unchosen entries at 0.9.
        Assert.Equal(1f, Play.Alpha("Retroyes"));
        Assert.Equal(1f, Play.Alpha("Tierköpfeyes"));
        Assert.Equal(0.9f, Play.Alpha("Regenbogen"));
        Assert.Equal(0.9f, Play.Alpha("Formen"));
        Assert.Equal(0.4f, Play.Get<Slider>("SoundSlider").value);
        // A saved distance of 100 is slider step 5, the same mapping as the table in the snap
        // slider test.
        Assert.Equal(5f, Play.Get<Slider>("SnapSlider").value);
        Assert.Equal("snap100", Play.Get<Image>("SnapImage").sprite.name);

        // Regenbogen is switched on first, so switching Retro off does not leave the backgrounds
        // empty. Food then saves Gamemode4, and the slide saves the volume.
        Play.Do("click Regenbogen", "click Retroyes", "click Food", "slide SoundSlider 0.7");
        // The Regenbogen background is saved under the unnumbered key Background, unlike the
        // numbered keys of the other backgrounds.
        Assert.Equal(1, PlayerPrefs.GetInt("Background"));
        Assert.Equal(1f, Play.Alpha("Regenbogenyes"));
        Assert.Equal(1f, Play.Alpha("Regenbogen"));
        Assert.Equal(0, PlayerPrefs.GetInt("Background1"));
        Assert.Equal(0f, Play.Alpha("Retroyes"));
        Assert.Equal(0.9f, Play.Alpha("Retro"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gamemode4"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundVolume"));
    }

    [Fact]
    public void Options_TheLastBackgroundAndPictureSetCannotBeTurnedOff()
    {
        // With one background and one picture set saved, each of them is the last one switched on.
        Play.Start("Menu", () =>
        {
            PlayerPrefs.SetInt("Background2", 1);
            PlayerPrefs.SetInt("Gamemode5", 1);
        });
        Play.Wait(0.1f);
        // Both clicks would switch off the only chosen entry, so both must be refused, leaving the
        // keys at 1 and the marks at full alpha.
        Play.Do("click Abstract", "click Toysyes");
        Assert.Equal(1, PlayerPrefs.GetInt("Background2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gamemode5"));
        Assert.Equal(1f, Play.Alpha("Abstractyes"));
        Assert.Equal(1f, Play.Alpha("Toysyes"));
    }

    [Fact]
    public void Options_SnapSliderStepsSaveTheirDistancesAndShowAgain()
    {
        Play.Start("Menu");
        Play.Wait(0.1f);
        // Slider steps 1 to 6 map in order to these distances. The saved sprite name is snap plus
        // the distance, so step 2 shows snap30.
        int[] distances = { 10, 30, 50, 70, 100, 150 };
        for (int step = 1; step <= 6; step++)
        {
            Play.Do("slide SnapSlider " + step);
            Assert.Equal(distances[step - 1], PlayerPrefs.GetInt("Snapdistance"));
            Assert.Equal("snap" + distances[step - 1], Play.Get<Image>("SnapImage").sprite.name);
        }
        // Reloading the Menu after step 2 checks that the saved 30 is read back as step 2.
        Play.Do("slide SnapSlider 2", "load Menu");
        Play.Wait(0.1f);
        Assert.Equal(2f, Play.Get<Slider>("SnapSlider").value);
        Assert.Equal("snap30", Play.Get<Image>("SnapImage").sprite.name);
    }

    [Fact]
    public void Lite_LocksTheOptionsAndTheRound()
    {
        // Lite is set after a distance of 150 is saved, so the test can check that Lite leaves the
        // saved value alone.
        Play.Start("Menu", () => PlayerPrefs.SetInt("Snapdistance", 150));
        Play.Do("set StayAlive StayAlive Lite true");
        Play.Wait(0.1f);
        Assert.True(Play.Find("lite_image").activeSelf);
        // In Lite the options show Retro and Formen as chosen, whatever was saved.
        Assert.Equal(1f, Play.Alpha("Retroyes"));
        Assert.Equal(1f, Play.Alpha("Formenyes"));
        Assert.Equal(0.9f, Play.Alpha("Regenbogen"));
        Assert.False(Play.Get<Slider>("SnapSlider").interactable);
        Play.Do("click Regenbogen", "click abc", "slide SnapSlider 1");
        // A sum of zero means neither click wrote its key.
        Assert.Equal(0, PlayerPrefs.GetInt("Background") + PlayerPrefs.GetInt("Gamemode2"));
        // The locked slider shows step 3 and refuses the slide, while the 150 stays saved.
        Assert.Equal(3f, Play.Get<Slider>("SnapSlider").value);
        Assert.Equal(150, PlayerPrefs.GetInt("Snapdistance"));

        // In the round, Lite shows the Retro background and the lite image, hides the strip and
        // uses game 0. Each piece sprite number, read after the first five characters of its name,
        // lies in 0 to 17.
        Play.Do("load scene00");
        Play.Wait(2);
        Assert.NotNull(Play.Find("RetroHintergrund"));
        Assert.Null(Play.Find("RegenbogenHintergrund"));
        Assert.NotNull(Play.Find("lite_image"));
        Assert.Null(Play.Find("ScrollSnap"));
        Assert.Equal(0, Play.Round.RandomGame);
        Assert.All(Enumerable.Range(1, Scenes.Pieces), n => Assert.InRange(int.Parse(Play.Get<Image>("Image" + n).sprite.name.Substring(5)), 0, 17));
        // Snap 50 holds whatever is saved: 100 away does not snap.
        int piece = Play.Offered();
        Play.DragTo(piece, Play.Find("placeholder" + piece).transform.position + new Vector3(0, 100, 0));
        // The wrong sound shows the drop was refused.
        Assert.Equal("wrong", Play.Round.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void MoveBack_SlidesTheOptionsPanelOntoItsMarker()
    {
        Play.Start("Menu");
        Play.Do("click OptionsButton");
        Play.Wait(0.3f);
        // Partway through the slide the panel's x lies strictly between the marker's 640 and 3200.
        Assert.InRange(Play.Find("Options").transform.position.x, 641f, 3199f);
        Play.Wait(0.5f);
        // By 0.8 s the panel sits exactly on its marker.
        Assert.Equal(new Vector3(640, 360, 0), Play.Find("Options").transform.position);
    }

    [Fact]
    public void Quality_StepsUpOver62AndDownUnder50FpsAtMostEvery30Seconds()
    {
        Play.Start("Menu");
        Play.Do("fps 100");
        Play.Wait(29);
        // The level stays at 2 through 29 s at 100 fps and steps to 3 only at the 30 s check.
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Play.Wait(2);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Play.Do("fps 40");
        // At 40 fps the next check comes 30 s after the previous one, so the level drops to 2 only
        // between 59 and 61 s.
        Play.Wait(28);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Play.Wait(2);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // The gui command prints the fps and the quality level.
        Play.Do("gui");
        Assert.Contains("(40 fps) QualityLevel: 2", Play.Output);
        // A check within the band also waits 30 s, so a later drop takes one step, not every frame.
        Play.Do("fps 55");
        Play.Wait(60);
        Play.Do("fps 40");
        Play.Wait(31);
        // After 60 s at 55 fps, 31 s at 40 fps lowers the level by a single step, to 1.
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void Quality_StaysAt50Fps()
    {
        Play.Start("Menu");
        // With no fps command the level is still 2 after the first 30 s check.
        Play.Wait(31);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void StayAlive_SurvivesSceneLoads()
    {
        Play.Start("Menu");
        Play.Wait(0.1f);
        StayAlive settings = Play.Get<StayAlive>("StayAlive");
        Play.Do("load scene00");
        Play.Wait(0.1f);
        // The same instance after loading scene00 shows the object outlived the scene change, and
        // "get one" must be printed.
        Assert.Same(settings, Play.Get<StayAlive>("StayAlive"));
        Assert.Contains("get one", Play.Output);
    }
}

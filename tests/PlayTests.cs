/*
 * Plays each feature of the game through the host's commands, on top of GameTest. xUnit builds a
 * new test object for each fact, so each one starts from a fresh scene in the main menu with its
 * own new prefs file. Input goes through Do, using click, key, touch, set, run and show commands,
 * and through the base's Steer, Pass and RunUntil, which advance frames until a condition holds or
 * fail after a frame limit. Assertions read panels by path, game state through main, and the saved
 * JSON through PlayerPrefs. Two facts build the scene again partway through, one with Restart to
 * check what was saved and one with Start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each thing the game does, played through the example's commands.</summary>
public class PlayTests : GameTest
{
    [Fact]
    public void StartShowsGoldHiddenBestSelectedModeAndTheme()
    {
        Assert.True(Active("Canvas/PanelMain"));
        Assert.False(Active("Canvas/PanelGame"));
        Assert.Equal("0", Text("Canvas/PanelMain/goldChain/text"));
        Assert.False(Active("Canvas/PanelMain/textBest1"));
        Assert.Equal("#FF6400FF", Colour("Canvas/PanelMain/butonDouble"));
        Assert.Equal("#FF640066", Colour("Canvas/PanelMain/butonTrible"));
        // The road material already carries the selected theme's colour before any run, so the
        // theme is applied at start and not only when it is chosen.
        Assert.Equal("#FF6400FF", main.panelCustomize.mat_road.color.ToString());
    }

    [Fact]
    public void RunScoresTheOpeningOfTheRunnersShapeAndDealsTheNextBarrier()
    {
        Do("click Canvas/PanelMain/butonPlay");
        Assert.True(Active("Canvas/PanelGame"));
        float z = Ahead.transform.position.z;

        Pass();

        Assert.Equal("1", Text("Canvas/PanelGame/textCountCorrect"));
        // Passing one barrier moves the barrier ahead 50 further along z, which is the default
        // spacing; with the distance slider at 30, the tuning test sees +30 instead.
        Assert.Equal(z + 50, Ahead.transform.position.z);
        // The show command lists the playground's children, and the name barrier_2 appearing there
        // means a further barrier was dealt after the pass.
        Assert.Contains("barrier_2", Do("show playground"));
    }

    [Fact]
    public void LaneChangesByArrowKeysButtonsAndTouchHalves()
    {
        Do("click Canvas/PanelMain/butonTrible", "click Canvas/PanelMain/butonPlay");
        // Three-lane mode starts the runner in the middle lane, 1.
        Assert.Equal(1, gamer.currentGamerPlace);

        Steer(2);
        // Steer targets x = -0.84 + 1.6 * lane in three-lane mode, so lane 2 gives 2.36 and lane 1
        // gives 0.76, which are the values checked here and in the mode test.
        Assert.Equal(2.36f, RunnerX, 2);
        Do("click Canvas/PanelGame/buttonLeft", "run 20");
        Assert.Equal(1, gamer.currentGamerPlace);
        // The screen is 720 wide, so a touch at x 100 falls in the left half and moves the runner
        // one lane left, and a touch at 700 falls in the right half and moves it right.
        Do("touch 100", "run 20");
        Assert.Equal(0, gamer.currentGamerPlace);
        Do("touch 700", "run 20");
        Assert.Equal(1, gamer.currentGamerPlace);
        Assert.Equal(0.76f, RunnerX, 2);
    }

    [Fact]
    public void ChangingOpeningFlipsTheShapeAndBonusRowOpensEveryLane()
    {
        Do("click Canvas/PanelMain/butonPlay");
        bool flipped = false, bonus = false;
        for (int i = 0; i < 40 && !(flipped && bonus); i++)
        {
            Barrier barrier = Ahead;
            // Only lanes 0 and 1 are tried, because the run starts in the two-lane mode. Among the
            // openings that match the runner's shape, one that changes the shape is chosen first,
            // so both cases can be reached within 40 barriers.
            int lane = Enumerable.Range(0, 2).OrderBy(l => barrier.partChange[l] ? 0 : 1)
                .First(l => barrier.partTypes[l] == gamer.partType);
            EnumPartType before = gamer.partType;
            Steer(lane);
            int score = main.score;
            RunUntil(() => main.score != score);
            if (barrier.partChange[lane])
            {
                flipped = true;
                Assert.NotEqual(before, gamer.partType);
                // After a flip, the runner's child named after the new shape, under its child "0",
                // must be the one that is active.
                Assert.True(gamer.gamer2.transform.Find("0/" + gamer.partType).gameObject.activeSelf);
            }
            if (Ahead.extraFeature)
            {
                bonus = true;
                Assert.All(Ahead.partTypes, type => Assert.Equal(gamer.partType, type));
                // In a bonus row every opening has the runner's shape, and exactly one of them
                // changes the shape.
                Assert.Single(Ahead.partChange, change => change);
            }
        }
        Assert.True(flipped && bonus);
    }

    [Fact]
    public void GemAddsToTheRunsGold()
    {
        Do("click Canvas/PanelMain/butonPlay");
        Pass();
        GameObject gem = main.barrierControl.gemsObject[1];
        Assert.True(gem.activeSelf);
        // This maps the gem's local x to a lane. For example, x = 0 gives Round(1.6 / 1.6) = 1,
        // and x = 1.6 gives lane 2.
        Steer((int)System.Math.Round((gem.transform.localPosition.x + 1.6f) / 1.6f));
        // Once the runner is 3 past the gem's z it must have gone through the gem's position, so a
        // gem still active there would mean it was not collected.
        RunUntil(() => RunnerZ > gem.transform.position.z + 3);

        Assert.False(gem.activeSelf);
        Assert.Equal("1", Text("Canvas/PanelGame/textGold"));
    }

    [Fact]
    public void CrashOffersContinueThenEndsTheRunWhenItRunsOut()
    {
        Do("click Canvas/PanelMain/butonPlay");
        Pass();
        Pass(false);
        float z = RunnerZ, barrierZ = Ahead.transform.position.z;
        Do("run 10");
        // After a crash the runner stands still, so its z does not change over 10 frames.
        Assert.Equal(z, RunnerZ);
        RunUntil(() => Active("Canvas/PanelGame/loadingContinue"));
        // When the continue offer appears, the barrier that was hit has been pushed 20 further
        // along z, checked to one decimal place.
        Assert.Equal(barrierZ + 20, Ahead.transform.position.z, 1);

        // 251 frames are 5.02 s of game time at 0.02 s a frame. Within that time the unanswered
        // offer runs out and the run ends in the menu.
        Do("run 251");

        Assert.True(Active("Canvas/PanelMain"));
        Assert.Equal("New Best Score", Text("Canvas/PanelMain/textBest1"));
        Assert.Equal("1", Text("Canvas/PanelMain/textBest2"));
        Assert.Equal(1, main.panelCustomize.gameJson.stGamers[0].totalHole);
        Assert.Equal(1, main.panelCustomize.gameJson.stGamers[0].bestScore[0]);
        // The run's totals are written to the gameJson preference when the run ends, not only held
        // in memory.
        Assert.Contains("\"totalHole\":1", PlayerPrefs.GetString("gameJson", ""));
    }

    [Fact]
    public void ContinueResumesOnTheSameBarrierAndASecondCrashEndsAtOnce()
    {
        Do("click Canvas/PanelMain/butonPlay");
        Pass(false);
        Barrier barrier = Ahead;
        RunUntil(() => Active("Canvas/PanelGame/loadingContinue"));

        // Taking the offer resumes the run at once, and the same barrier object stays ahead to be
        // passed again.
        Do("click Canvas/PanelGame/loadingContinue/video");
        Assert.True(gamer.isRun);
        Assert.Same(barrier, Ahead);
        Pass();
        Assert.Equal(1, main.score);

        Pass(false);
        // A second crash in the same run ends it within 100 frames without another offer, and the
        // best score stays at the single hole passed.
        RunUntil(() => Active("Canvas/PanelMain"), 100);
        Assert.Equal("1", Text("Canvas/PanelMain/textBest2"));
    }

    [Fact]
    public void PauseTogglesTheRunning()
    {
        Do("click Canvas/PanelMain/butonPlay", "run 5", "click Canvas/PanelGame/buttonPause");
        float z = RunnerZ;
        Do("run 10");
        // While paused the runner does not move; a second click on the pause button lets it run
        // on.
        Assert.Equal(z, RunnerZ);
        Do("click Canvas/PanelGame/buttonPause", "run 10");
        Assert.True(RunnerZ > z);
    }

    [Fact]
    public void ModeSwitchRebuildsShowsThatModesBestAndSaves()
    {
        PlayRun(1);
        Do("click Canvas/PanelMain/butonTrible");

        // Switching to three lanes rebuilds the barriers with three openings and moves the runner
        // to the middle lane, at x 0.76.
        Assert.Equal(3, Ahead.partTypes.Length);
        Assert.True(Ahead.transform.Find("GameTrible").gameObject.activeSelf);
        Assert.Equal(0.76f, RunnerX, 2);
        // Each mode keeps its own best score. Three-lane mode has none yet, so its best label is
        // hidden, while the two-lane best of 1 comes back after switching again.
        Assert.False(Active("Canvas/PanelMain/textBest1"));
        Assert.Contains("\"gameType\":1", PlayerPrefs.GetString("gameJson", ""));

        Do("click Canvas/PanelMain/butonDouble");
        Assert.Equal(2, Ahead.partTypes.Length);
        Assert.Equal("Best : 1", Text("Canvas/PanelMain/textBest1"));
    }

    [Fact]
    public void SettingsSlideOutAndTogglesChangeIconsSoundsMusicAndAreSaved()
    {
        Do("click Canvas/PanelMain/butonSetting", "run 20");
        // After 20 frames the settings have slid out: the sound button sits at y -200 and the
        // settings button has turned 90 degrees.
        Assert.Equal(-200, GameObject.Find("Canvas/PanelMain/butonSound").transform.localPosition.y);
        Assert.Equal(90, GameObject.Find("Canvas/PanelMain/butonSetting").transform.eulerAngles.z);

        Do("click Canvas/PanelMain/butonSound", "click Canvas/PanelMain/butonMusic");
        // With sound switched off, the button click sound is not left playing.
        Assert.False(main.mySound.audioButton.isPlaying && main.isSound);
        Assert.EndsWith(" sound_off", Do("show Canvas/PanelMain/butonSound").Trim());
        Assert.False(main.mySound.audioMusic.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("isSound", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("isMusic", 1));
        Do("run 1", "click Canvas/PanelMain/butonSetting");
        Assert.False(main.mySound.audioButton.isPlaying);

        Do("run 20");
        // 20 frames after the second click the settings have slid back and both toggles are
        // hidden.
        Assert.False(Active("Canvas/PanelMain/butonSound"));
        Assert.False(Active("Canvas/PanelMain/butonMusic"));
    }

    [Fact]
    public void ColoursAreBoughtWithGoldAndSelected()
    {
        // Start with 250 gold. Buying Color_1 leaves 50, so that colour costs 200, and buying also
        // selects it and applies its colours and skybox.
        main.goldTotal = 250;
        Do("click Canvas/PanelMain/butonCustomize", "click Canvas/PanelCustomize/butonTheme", "run 20",
           "click Canvas/PanelCustomize/panelColorCustomize/colorContent/Color_1/Close", "run 30");

        Assert.True(main.panelCustomize.gameJson.sTColors[1].isOpen);
        Assert.Equal(50, main.goldTotal);
        Assert.Equal(1, main.tempSelectedIndex);
        Assert.Equal("#238C04FF", main.panelCustomize.mat_barrier.color.ToString());
        Assert.Equal("skybox_1", RenderSettings.skybox.GetTexture("_FrontTex").name);
        Assert.Equal("#238C04FF", Colour("Canvas/PanelCustomize/butonClose"));

        // An owned colour is selected through its Open button at no cost, and the theme goes back
        // to the first colour.
        Do("click Canvas/PanelCustomize/panelColorCustomize/colorContent/Color_0/Open");
        Assert.Equal(0, main.tempSelectedIndex);
        Assert.Equal("#FF6400FF", main.panelCustomize.mat_gamer.color.ToString());
    }

    [Fact]
    public void CharactersAreBoughtSelectedAndEarnStarRewards()
    {
        main.goldTotal = 250;
        // 100 holes reach the first star of character 0, whose reward button shows 50.
        main.panelCustomize.gameJson.stGamers[0].totalHole = 100;
        Do("click Canvas/PanelMain/butonCustomize");
        string rows = "Canvas/PanelCustomize/panelGamersCustomize/gamerCustomizeContent/";
        Assert.Equal("50", Text(rows + "Gamer_temp_0/receive/text_gold"));

        Do("click " + rows + "Gamer_temp_0/receive", "run 50");
        // 250 + 50 reward = 300. The star is marked as collected and its button hides, so the
        // reward can only be taken once.
        Assert.Equal(300, main.goldTotal);
        Assert.True(main.panelCustomize.gameJson.stGamers[0].starsGet[0]);
        Assert.False(Active(rows + "Gamer_temp_0/receive"));

        GameObject oldBarrier = main.barrierControl.barriersList[0];
        Do("click " + rows + "Gamer_temp_1/ButtonSelect", "run 30");
        Assert.True(main.panelCustomize.gameJson.stGamers[1].isOpen);
        // Character 1 costs 250, since 300 - 250 = 50. Buying it also selects its style and
        // rebuilds the barriers, so the old barrier is gone.
        Assert.Equal(50, main.goldTotal);
        Assert.Equal(1, main.partStylesIndex);
        Assert.DoesNotContain(oldBarrier, main.barrierControl.barriersList);
        Assert.True(Active(rows + "Gamer_temp_1/gmc_backSelected"));

        Do("click " + rows + "Gamer_temp_0/ButtonSelect");
        Assert.Equal(0, main.partStylesIndex);
        Assert.Contains("\"partStylesIndex\":0", PlayerPrefs.GetString("gameJson", ""));
    }

    [Fact]
    public void CustomizeTabsSwitchAndCloseReturnsToTheMenu()
    {
        Do("click Canvas/PanelMain/butonCustomize");
        Assert.False(Active("Canvas/PanelMain"));
        Assert.True(Active("Canvas/PanelCustomize/panelGamersCustomize"));

        Do("click Canvas/PanelCustomize/butonTheme", "run 20");
        Assert.True(Active("Canvas/PanelCustomize/panelColorCustomize"));
        Assert.False(Active("Canvas/PanelCustomize/panelGamersCustomize"));
        Do("click Canvas/PanelCustomize/butonShape", "run 20");
        Assert.True(Active("Canvas/PanelCustomize/panelGamersCustomize"));
        Assert.False(Active("Canvas/PanelCustomize/panelColorCustomize"));

        Do("click Canvas/PanelCustomize/butonClose");
        Assert.True(Active("Canvas/PanelMain"));
        Assert.False(Active("Canvas/PanelCustomize"));
    }

    [Fact]
    public void RestartShowsTheSavedState()
    {
        Do("click Canvas/PanelMain/butonPlay");
        Pass();
        GameObject gem = main.barrierControl.gemsObject[1];
        Steer((int)System.Math.Round((gem.transform.localPosition.x + 1.6f) / 1.6f));
        RunUntil(() => !gem.activeSelf || RunnerZ > gem.transform.position.z + 3);
        Pass(false);
        RunUntil(() => Active("Canvas/PanelMain"));
        int gold = main.goldTotal;
        // Gold + 200, plus the 50 star reward, minus the Color_2 price gives the gold + 50 checked
        // after the restart, so Color_2 also costs 200.
        main.goldTotal = gold + 200;
        main.panelCustomize.gameJson.stGamers[0].totalHole = 100;
        Do("click Canvas/PanelMain/butonCustomize", "click Canvas/PanelCustomize/butonTheme", "run 20",
           "click Canvas/PanelCustomize/panelColorCustomize/colorContent/Color_2/Close", "run 30",
           "click Canvas/PanelCustomize/butonShape", "run 20",
           "click Canvas/PanelCustomize/panelGamersCustomize/gamerCustomizeContent/Gamer_temp_0/receive", "run 50",
           "click Canvas/PanelCustomize/butonClose", "click Canvas/PanelMain/butonSetting", "click Canvas/PanelMain/butonMusic");

        // Restart sends OnApplicationQuit and then builds a new scene that reads the same prefs
        // file, so the assertions below only see what was saved.
        Restart();

        Assert.Equal(gold + 50, main.goldTotal);
        Assert.Equal((gold + 50).ToString(), Text("Canvas/PanelMain/goldChain/text"));
        Assert.True(main.panelCustomize.gameJson.stGamers[0].starsGet[0]);
        Assert.True(main.panelCustomize.gameJson.sTColors[2].isOpen);
        Assert.Equal("#9700A9FF", Colour("Canvas/PanelMain/butonPlay"));
        Assert.Equal("Best : 1", Text("Canvas/PanelMain/textBest1"));
        Assert.False(main.isMusic);
        Assert.False(main.mySound.audioMusic.isPlaying);
    }

    [Fact]
    public void TuningPanelSetsSpeedSpacingAndStyleAndPlays()
    {
        // The tuning panel's labels follow its sliders; set moves a slider, and that fires its
        // onValueChanged.
        Do("set Canvas/PanelDeneme/sliderSpeed 80", "set Canvas/PanelDeneme/sliderDistance 30");
        Assert.Equal("Hız: 80", Text("Canvas/PanelDeneme/textSpeed"));
        Assert.Equal("Mesafe : 30", Text("Canvas/PanelDeneme/textDistance"));

        Do("click Canvas/PanelDeneme/buttonPlayGame");
        Assert.False(Active("Canvas/PanelDeneme"));
        Assert.True(Active("Canvas/PanelGame"));
        Assert.Equal(80, gamer.speed1);
        float z = Ahead.transform.position.z;
        Pass();
        // The distance value of 30 becomes the spacing between barriers, in place of the default
        // 50.
        Assert.Equal(z + 30, Ahead.transform.position.z);

        // Start builds a fresh scene inside the same test, using the same prefs file.
        Start();
        Do("set Canvas/PanelDeneme/sliderStyle 2");
        Assert.Equal(2, main.partStylesIndex);
        Do("click Canvas/PanelDeneme/butonCustomize");
        Assert.True(Active("Canvas/PanelCustomize"));
        Assert.False(Active("Canvas/PanelDeneme"));
    }

    [Fact]
    public void DeveloperKeysRebuildContinueOfferAndRun()
    {
        // Developer keys work without the menu: S starts a run and A stops it.
        Do("key S", "run 5");
        Assert.True(gamer.isRun);
        Do("key A", "run 1");
        Assert.False(gamer.isRun);

        GameObject oldBarrier = main.barrierControl.barriersList[0];
        // X rebuilds the barriers, so the first old barrier is no longer in the list.
        Do("key X", "run 1");
        Assert.DoesNotContain(oldBarrier, main.barrierControl.barriersList);

        Do("click Canvas/PanelMain/butonPlay");
        Pass(false);
        // After a crash, Z sets the runner going again, and Q brings up the continue offer, whose
        // close button ends the run back to the menu.
        Do("key Z", "run 1");
        Assert.True(gamer.isRun);
        Do("key Q", "run 1");
        Assert.True(Active("Canvas/PanelGame/loadingContinue"));
        Do("click Canvas/PanelGame/loadingContinue/close");
        Assert.True(Active("Canvas/PanelMain"));
    }
}

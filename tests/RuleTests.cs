/*
 * Checks game rules with xUnit facts. Some facts build GameJson or ExtraFeatureBarrier directly
 * and read their results. Others drive a running game through the inherited Do, Pass and RunUntil
 * helpers, using text commands such as click, key, touch, set and run, then read state from gamer,
 * main, Ahead and on-screen text.
 */
using System.Linq;
using Xunit;

/// <summary>The rules that play rests on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void StarProgressRewardAndClaimFollowEachStarInTurn()
    {
        GameJson json = new GameJson();
        json.firstSettingsGamers();
        Assert.Equal(0, json.starsControlsPercent(0));

        json.stGamers[0].totalHole = 37;
        // Worked: 37 holes read as 37 percent, while 180 holes reach 100 percent and offer 50
        // gold.
        Assert.Equal(37, json.starsControlsPercent(0));
        Assert.Equal(0, json.starsControlsGold(0));
        json.stGamers[0].totalHole = 180;
        Assert.Equal(100, json.starsControlsPercent(0));
        Assert.Equal(50, json.starsControlsGold(0));

        // Claiming marks only the first star as got. The same 180 holes then count toward the
        // second star: 32 percent and no gold.
        json.isNextGoldReceive(0);
        Assert.Equal(new[] { true, false, false }, json.stGamers[0].starsGet);
        Assert.Equal(32, json.starsControlsPercent(0));
        Assert.Equal(0, json.starsControlsGold(0));
        json.stGamers[0].totalHole = 350;
        Assert.Equal(100, json.starsControlsGold(0));

        // After the second claim, 600 holes stand at 50 percent of the third star, and 850 holes
        // unlock its 200 gold.
        json.isNextGoldReceive(0);
        json.stGamers[0].totalHole = 600;
        Assert.Equal(50, json.starsControlsPercent(0));
        json.stGamers[0].totalHole = 850;
        Assert.Equal(200, json.starsControlsGold(0));

        json.isNextGoldReceive(0);
        // With all three stars claimed, no gold remains to offer, however many holes there are.
        Assert.All(json.stGamers[0].starsGet, Assert.True);
        Assert.Equal(0, json.starsControlsGold(0));
    }

    [Fact]
    public void BonusRowComesFromTheSeventhToTheTwelfthCallAndTheCountStartsAgain()
    {
        ExtraFeatureBarrier extra = new ExtraFeatureBarrier();
        extra.settings();
        for (int round = 0; round < 200; round++)
        {
            // calls counts isNextFeature calls up to the first true. The while stops at 13 if none
            // comes, which fails InRange. Restarting at 1 each round checks that the count resets
            // after every bonus.
            int calls = 1;
            while (calls <= 12 && !extra.isNextFeature())
                calls++;
            Assert.InRange(calls, 7, 12);
        }
    }

    [Fact]
    public void FirstBarrierHasNoChangingOpeningAndDoubleRowsHoldBothShapes()
    {
        for (int i = 0; i < 20; i++)
        {
            // Each of twenty fresh starts checks the first barrier: no part changes, and both
            // types a and b appear.
            Do("key X", "run 1");
            Assert.DoesNotContain(true, Ahead.partChange);
            Assert.Contains(EnumPartType.a, Ahead.partTypes);
            Assert.Contains(EnumPartType.b, Ahead.partTypes);
        }
        Do("click Canvas/PanelMain/butonPlay");
        for (int i = 0; i < 5; i++)
        {
            Pass();
            // After Play, each passed barrier holds exactly one a and one b. Sorting makes the
            // check ignore lane order.
            Assert.Equal(new[] { EnumPartType.a, EnumPartType.b }, Ahead.partTypes.OrderBy(t => t));
        }
    }

    [Fact]
    public void NoLaneChangePastTheOuterLanesAndADoubleTapSwitchesLanes()
    {
        Do("click Canvas/PanelMain/butonPlay", "key LeftArrow", "run 20");
        Assert.Equal(0, gamer.currentGamerPlace);
        // Left at lane 0 leaves the runner at x near 0, to two decimals.
        Assert.Equal(0, RunnerX, 2);

        Do("touch 100", "run 20");
        Assert.Equal(1, gamer.currentGamerPlace);
        Do("key RightArrow", "run 20");
        // Right at lane 1 keeps it there at x 1.6, so lane 1 is the outer edge.
        Assert.Equal(1, gamer.currentGamerPlace);
        Assert.Equal(1.6f, RunnerX, 2);
    }

    [Fact]
    public void ContinueSpeedIsTheStartSpeedPlusHalfTheGainNeverBelowItAndOnlyForThatRun()
    {
        Do("click Canvas/PanelMain/butonPlay");
        Pass(false);
        // After a failed pass, speed2 has dropped below the start speed, yet continuing with Z
        // gives speed1 60.
        Assert.True(gamer.speed2 < gamer.gamerStartSpeed);
        Do("key Z", "run 1");
        Assert.Equal(60, gamer.speed1);

        Do("set Canvas/PanelDeneme/sliderSpeed 10", "run 50", "key A", "run 1");
        float speed = gamer.speed2;
        Do("key Z", "run 1");
        // Worked: if speed2 reached 14 from a start of 10, speed1 becomes 10 + 4 / 2 = 12.
        Assert.Equal(10 + (speed - 10) / 2, gamer.speed1, 3);
        Assert.Equal(gamer.speed1 / 10, gamer.speed2, 3);

        Pass(false);
        RunUntil(() => Active("Canvas/PanelMain"));
        Do("click Canvas/PanelMain/butonPlay");
        // A fresh Play returns to the slider's 10, so the raised speed lasted only for the
        // continued run.
        Assert.Equal(10, gamer.speed1);
    }

    [Fact]
    public void PurchaseWithTooLittleGoldChangesNeitherGoldNorUnlocks()
    {
        main.goldTotal = 199;
        Do("click Canvas/PanelMain/butonCustomize",
           "click Canvas/PanelCustomize/panelGamersCustomize/gamerCustomizeContent/Gamer_temp_1/ButtonSelect", "run 30",
           "click Canvas/PanelCustomize/butonTheme", "run 20",
           "click Canvas/PanelCustomize/panelColorCustomize/colorContent/Color_1/Close", "run 30");

        // With too little gold, neither buy changes gold, its shown text, unlock flags or
        // selections.
        Assert.Equal(199, main.goldTotal);
        Assert.Equal("199", Text("Canvas/PanelCustomize/goldChain/text"));
        Assert.False(main.panelCustomize.gameJson.stGamers[1].isOpen);
        Assert.False(main.panelCustomize.gameJson.sTColors[1].isOpen);
        Assert.Equal(0, main.partStylesIndex);
        Assert.Equal(0, main.tempSelectedIndex);
    }

    [Fact]
    public void CommandsThatCantBeUsedAreAnsweredAndTheNextOneRuns()
    {
        string answer = Do("click Canvas/PanelMain/goldChain", "set Canvas/PanelMain/butonPlay 3", "set Canvas/PanelDeneme/sliderSpeed",
                           "run x", "touch", "key Foo", "click Canvas/PanelMain/butonPlay");

        Assert.Contains("no active Button at Canvas/PanelMain/goldChain", answer);
        Assert.Contains("no active Slider at Canvas/PanelMain/butonPlay", answer);
        // Four of the six faulty commands get only the help text, so splitting on it yields five
        // pieces.
        Assert.Equal(5, answer.Split(Program.Help).Length);
        // The last command still runs after all the faults.
        Assert.True(gamer.isRun);
    }
}

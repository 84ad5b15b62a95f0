/*
 * Checks battle mode by running the example on scene 2 through Play, typing commands, then reading
 * the printed lines and the saved prefs file. Each test gets a fresh folder, so the prefs string
 * passed in is the only state carried into a run. Assertions slice Output with After and Split to
 * tie a line to the command that printed it.
 */
using System.Linq;
using Xunit;

/// <summary>Battle mode, scene 2, through the example's commands.</summary>
public class BattleModeTests
{
    /// <summary>
    /// Starts a match and opens both players' doors. The door test shows that a catch behind closed
    /// doors prints "The doors are closed" instead of scoring.
    /// </summary>
    const string Start = "tap StartButtonPressed;tap OpenDoorsPlayer1;tap OpenDoorsPlayer2;";

    /// <summary>
    /// Scene "2" makes the process open battle mode directly. prefs is a space-separated key=value
    /// list that Play writes to PlayerPrefs.txt before launch.
    /// </summary>
    static Play Battle(string commands, string prefs = "")
    {
        return new Play(commands, prefs, "2");
    }

    [Fact]
    public void OpeningShowsTheLifetimeTallies()
    {
        Play play = Battle("", "Player1ScoreBattle=3 Player2ScoreBattle=5");
        Assert.Contains("Scene 2 opened\n", play.Output);
        Assert.Contains("menuPlayer1Total: 3\nmenuPlayer2Total: 5\n", play.Output);
    }

    [Fact]
    public void StartingReleasesBallsSpawnsMirroredCupsAndAlternatesTheBanner()
    {
        Play play = Battle("tap StartButtonPressed;wait 1;tap Restart;wait 1;tap StartButtonPressed;tap Restart;wait 1;tap StartButtonPressed");
        // After the last "wait 1", only the third start remains. Split on "+ Cup 0(Clone)" yields
        // one more piece than there are clones, so 3 pieces mean two cups, one per player.
        Assert.Equal(2, play.After("wait 1").Split("> tap Restart")[0].Split("+ Cup 0(Clone)").Length - 1);
        Assert.Contains("hidden mainAnim\n", play.Output);
        Assert.Equal(new[] { "LowerCenter", "UpperCenter", "LowerCenter" }, play.Output.Split('\n').Where(l => l.StartsWith("Banner moved to")).Select(l => l.Substring(16)));
        Assert.Equal(2, play.Count("Scene 2 opened") - 1);
        Assert.Contains("AdsMultiplayer=0", play.Prefs);
    }

    [Fact]
    public void CatchesScoreEachPlayerAndRaiseOneSharedLevelAndSpeed()
    {
        // Twenty catches each, forty in all, which is the first level step. Two waits then bracket
        // when the next cup should spawn.
        Play play = Battle(Start + "catch;catch 2;" + Play.Times("catch;catch 2", 19) + ";wait 1.45;wait 0.12");
        Assert.Contains("Sound Cup 0(Clone)\nscoreTextPlayer1: 1\n", play.Output);
        Assert.Contains("Sound Cup 0(Clone)\nscoreTextPlayer2: 1\n", play.Output);
        Assert.Equal(Enumerable.Range(1, 20), play.Values("scoreTextPlayer2"));
        Assert.Contains("levelTextPlayer1: Level 2\nlevelTextPlayer2: Level 2\n", play.Output);
        // At 1.5 player 1's cup would still be short of x = 1; at level 2's 1.6 it is there.
        Assert.DoesNotContain("+ Cup", play.After("wait 1.45").Split("> wait 0.12")[0]);
        Assert.Contains("+ Cup 0(Clone)", play.After("wait 0.12"));
    }

    [Fact]
    public void LevelsStepBy40Then50AndStopAt31()
    {
        // Index k of the split holds what the k-th catch printed, and index 0 holds the output
        // before any catch. 5550 equals 40 + 50 + … + 330, thirty steps each 10 longer, and the
        // extra 400 catches check that no level follows 31.
        string[] catches = Battle(Start + Play.Times("catch", 5550 + 400)).Output.Split("> catch\n");
        Assert.DoesNotContain("Level 2", catches[39]);
        Assert.Contains("levelTextPlayer2: Level 2\n", catches[40]);
        Assert.DoesNotContain("Level 3", catches[89]);
        Assert.Contains("levelTextPlayer1: Level 3\n", catches[90]);
        Assert.Contains("levelTextPlayer1: Level 31\n", catches[5550]);
        Assert.DoesNotContain("Level 32", string.Concat(catches));
    }

    [Fact]
    public void APlayerOutWhileTheOtherIsAheadEndsTheMatchWithTheTalliesAndTheInterstitial()
    {
        Play play = Battle(Start + "catch 2;" + Play.Times("miss", 50) + ";wait 0.5");
        string end = play.After("miss");
        Assert.Contains("Player1 off\n", end);
        Assert.Contains("Banner hidden\nSound gameOverAudio\n", end);
        Assert.Contains("gameOverPlayer1Total: 0\ngameOverPlayer2Total: 1\ngameOverText1: YOU LOST\ngameOverText2: YOU WON\nshown gameOverUI\n", end);
        Assert.Contains("Interstitial at Turn Complete", play.After("wait 0.5"));
        // The tally is saved as 1 from an absent key, and ChAds starts counting from an absent key
        // too.
        Assert.Contains("Player2ScoreBattle=1", play.Prefs);
        Assert.Contains("ChAds=1", play.Prefs);
    }

    [Fact]
    public void AMatchGoesOnUntilTheRemainingPlayerIsStrictlyAheadAndADrawChangesNoTally()
    {
        // Player 1 goes out level at 0. The match waits through player 2's miss and ends only on
        // the catch that puts player 2 ahead.
        Play ahead = Battle(Start + Play.Times("miss", 50) + ";miss 2;catch 2");
        Assert.DoesNotContain("gameOverUI", ahead.After("miss").Split("> catch 2")[0]);
        Assert.Contains("gameOverText2: YOU WON\n", ahead.After("catch 2"));
        // At 1 to 1 with both out the result is a draw. The preloaded tally of 2 stays, and ChAds
        // still rises from 3 to 4, yet no interstitial plays.
        Play draw = Battle(Start + "catch;catch 2;" + Play.Times("miss", 50) + ";" + Play.Times("miss 2", 50) + ";wait 0.5", "Player1ScoreBattle=2 ChAds=3");
        Assert.Contains("gameOverPlayer1Total: 2\ngameOverPlayer2Total: 0\ngameOverText1: DRAW\ngameOverText2: DRAW\n", draw.After("miss 2"));
        Assert.DoesNotContain("Interstitial", draw.Output);
        Assert.Contains("Player1ScoreBattle=2\nChAds=4", draw.Prefs);
        Assert.DoesNotContain("Player2ScoreBattle", draw.Prefs);
    }

    [Fact]
    public void EachPlayersDoorsOpenOnlyInPlayAndWhileThePlayerIsIn()
    {
        // Taps come before start, during play and after player 1 is out. A catch or a miss behind
        // closed doors prints the closed-doors message.
        Play play = Battle("tap OpenDoorsPlayer1;tap StartButtonPressed;catch 2;tap OpenDoorsPlayer1;tap OpenDoorsPlayer2;tap CloseDoorsPlayer2;miss 2;"
            + Play.Times("miss", 50) + ";tap CloseDoorsPlayer1;tap OpenDoorsPlayer1");
        Assert.DoesNotContain("doorOpened", play.Output.Split("> tap StartButtonPressed")[0]);
        Assert.Contains("The doors are closed", play.After("catch 2"));
        Assert.Contains("hidden doorClosedPlayer2\nshown doorOpenedPlayer2\n", play.Output);
        Assert.Contains("The doors are closed", play.After("miss 2"));
        Assert.Contains("shown doorClosedPlayer1\nhidden doorOpenedPlayer1\n", play.After("tap CloseDoorsPlayer1"));
        Assert.DoesNotContain("door", play.After("tap OpenDoorsPlayer1"));
    }

    [Fact]
    public void ResettingTheTalliesAsksAndOnlyYesClearsThem()
    {
        // Answering no must print no totals. Yes, followed by a short wait, zeroes both tallies on
        // screen and in prefs.
        Play play = Battle("tap ResetButton;no;tap ResetButton;yes;wait 0.1", "Player1ScoreBattle=3 Player2ScoreBattle=5");
        Assert.Contains("Dialog: Are you sure?", play.Output);
        Assert.DoesNotContain("Total", play.After("no").Split("> yes")[0]);
        Assert.Contains("gameOverPlayer1Total: 0\ngameOverPlayer2Total: 0\n", play.After("yes"));
        Assert.Contains("Player1ScoreBattle=0\nPlayer2ScoreBattle=0", play.Prefs);
    }

    [Fact]
    public void BackQuitsBeforeAndAfterAMatchAndSinglePlayerOpensSingleMode()
    {
        Assert.Contains("Application quits", Battle("back").Output);
        // A back during a running match does not quit, so the single quit comes from the back
        // after the match ends.
        Play match = Battle(Start + "back;catch 2;" + Play.Times("miss", 50) + ";back");
        Assert.Equal(1, match.Count("Application quits"));
        Assert.Contains("Application quits", match.After("back"));
        Play single = Battle("tap SinglePlayer;wait 1");
        Assert.Contains("shown fadeImage\n", single.Output);
        Assert.Contains("Scene 1 opened\n", single.After("wait 1"));
    }

    [Fact]
    public void WithSoundOffACatchPlaysNoCupSound()
    {
        Play play = Battle(Start + "catch;catch 2", "SoundSettings=1");
        Assert.Contains("scoreTextPlayer2: 1\n", play.Output);
        Assert.DoesNotContain("Sound Cup", play.Output);
    }
}

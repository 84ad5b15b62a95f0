/*
 * Checks the main menu and single mode by running the example on its default scene 1 through Play,
 * typing commands and reading the printed lines and saved prefs. Shared command prefixes build up
 * a run: Start begins it with the doors open, LoseAll spends every ball, and GameOver waits past
 * the rewarded-video offer to the game-over screen. Assertions slice Output with After and Split
 * to tie each line to its command, and preloaded prefs set counters as if earlier runs had
 * happened.
 */
using System.Linq;
using Xunit;

/// <summary>Single mode and its main menu, scene 1, through the example's commands.</summary>
public class SingleModeTests
{
    const string Start = "tap StartButtonPressed;tap OpenDoors;";
    /// <summary>
    /// A hundred misses empty the reserve, since the first miss already shows ballsText 99.
    /// </summary>
    static readonly string LoseAll = Start + Play.Times("miss", 100);
    /// <summary>
    /// Six seconds with no answer let the offer lapse. This reaches the game-over screen just as
    /// tapping SkipRewardedVideo does.
    /// </summary>
    static readonly string GameOver = LoseAll + ";wait 6";

    [Fact]
    public void OpeningTheMenuShowsBestsButtonsBannerAdsAndTheRecordingToggleOnceReady()
    {
        Play play = new Play("");
        Assert.Contains("MainMenuScript scoreText: 0\n", play.Output);
        Assert.Contains("MainMenuScript levelText: Level 1\n", play.Output);
        Assert.Contains("hidden soundOnButtonMainMenu\n", play.Output);
        Assert.Contains("Banner prepared at LowerCenter\nBanner shows on load: False\n", play.Output);
        Assert.Contains("Ads initialised", play.Output);
        Assert.Contains("shown enableRecordingButton\nhidden rateMyGame\n", play.Output);
    }

    [Fact]
    public void StartingReleasesBallsSpawnsOneCupShowsTheBannerAndRecordsOnce()
    {
        // The second start tap must be ignored: there is one cup, one recording and one LevelStart
        // event. RecordingBool=1 preloads the recording toggle as on.
        Play play = new Play("tap StartButtonPressed;tap StartButtonPressed;wait 0.5;wait 0.1", "RecordingBool=1");
        Assert.Equal(1, play.Count("+ Cup 0(Clone)"));
        Assert.Equal(1, play.Count("Recording started"));
        Assert.Equal(1, play.Count("Answers LevelStart: Single Mode"));
        Assert.Contains("Banner moved to LowerCenter\nBanner shown at LowerCenter\n", play.Output);
        // The menu screen hides between 0.5 s and 0.6 s after start, not at the tap.
        Assert.DoesNotContain("mainMenuScreen", play.After("wait 0.5").Split("> wait 0.1")[0]);
        Assert.Contains("hidden mainMenuScreen", play.After("wait 0.1"));
    }

    [Fact]
    public void CupsSlideSpawnTheNextAtXOneAndLeaveTheScreen()
    {
        // The waits bracket two moments. The next cup appears between 2.3 s and 2.4 s, and the
        // first cup leaves between 5.9 s and 6.1 s, the sums of the waits.
        Play play = new Play("tap StartButtonPressed;wait 2.3;wait 0.1;wait 3.5;wait 0.2");
        Assert.DoesNotContain("+ Cup", play.After("wait 2.3").Split("> wait 0.1")[0]);
        Assert.Contains("+ Cup 0(Clone)", play.After("wait 0.1"));
        Assert.DoesNotContain("- Cup", play.After("wait 3.5").Split("> wait 0.2")[0]);
        Assert.Contains("- Cup 0(Clone)", play.After("wait 0.2"));
    }

    [Fact]
    public void CatchesScoreTwentyRaiseTheMultiplierAndTheLevelWithFasterCups()
    {
        // Twenty-one catches: the first twenty score 1 each and the 21st scores 2 at multiplier
        // x2, giving scores 1 to 20 then 22.
        Play play = new Play(Start + Play.Times("catch", 21) + ";wait 1.65;wait 0.2");
        Assert.Equal(Enumerable.Range(1, 20).Append(22), play.Values("scoreText"));
        Assert.Equal(new[] { 1, 2 }, play.Values("multiplierText"));
        Assert.Contains("multipleBar fill 0.05\n", play.Output);
        Assert.Contains("multipleBar fill 0.95\n", play.Output);
        Assert.Contains("Sound levelUpSource\nSound multiplier at pitch 1.01\n", play.Output);
        Assert.Contains("levelText: Level 2\n", play.Output);
        // At 1.5 the first cup would still be short of x = 1 after these 2.23 s; at 1.6 it is there.
        Assert.DoesNotContain("+ Cup", play.After("wait 1.65").Split("> wait 0.2")[0]);
        Assert.Contains("+ Cup 0(Clone)", play.After("wait 0.2"));
    }

    [Fact]
    public void LevelsStepBy20Then25Then30AndStopAt31()
    {
        // Level checkpoints come after catches 20, 45, 75 and 2775. 2775 equals 20 + 25 + … + 165,
        // thirty steps each 5 longer, and 300 further catches check that the level stays at 31.
        Play play = new Play(Start + Play.Times("catch", 19) + ";catch;" + Play.Times("catch", 24) + ";catch;" + Play.Times("catch", 29) + ";catch;"
            + Play.Times("catch", 2775 - 75 - 1) + ";catch;" + Play.Times("catch", 300));
        Assert.DoesNotContain("Level 2", play.Output.Split("> catch\n").Take(20).Last());
        Assert.Contains("levelText: Level 2\n", play.Output.Split("> catch\n")[20]);
        Assert.Contains("levelText: Level 3\n", play.Output.Split("> catch\n")[45]);
        Assert.Contains("levelText: Level 4\n", play.Output.Split("> catch\n")[75]);
        Assert.Contains("levelText: Level 31\n", play.Output.Split("> catch\n")[2775]);
        Assert.DoesNotContain("Level 32", play.Output);
    }

    [Fact]
    public void CupColoursWidenOnEvenLevelsAndAScoreFollowsTheBallsColour()
    {
        // Level 2 still spawns cup 0 alone; level 3 adds cup 1. A miss after each catch keeps the
        // multiplier at x1, so a catch scores 1 (yellow) or 2 (cup 1's green).
        Play play = new Play(Start + Play.Times("catch", 20) + ";wait 20;" + Play.Times("catch", 25) + ";wait 30;"
            + Play.Times("wait 1;catch;miss", 40));
        string level2 = play.After("wait 20").Split("> wait 30")[0];
        string level3 = play.After("wait 30");
        Assert.Matches("\\+ Cup 0", level2);
        Assert.DoesNotMatch("\\+ Cup [1-9]", level2);
        Assert.Matches("\\+ Cup 1", level3);
        Assert.DoesNotMatch("\\+ Cup [2-9]", level3);
        // Skip(45) drops the scores of the 45 catches that reached level 3, and points holds the
        // gains between successive scores.
        int[] scores = play.Values("scoreText").Skip(45).ToArray();
        int[] points = scores.Skip(1).Select((s, i) => s - scores[i]).ToArray();
        Assert.All(points, p => Assert.InRange(p, 1, 2));
        Assert.Contains(2, points);
    }

    [Fact]
    public void TheMultiplierResetsOnALossAndItsPitchStopsRising()
    {
        // The multiplier climbs x1, x2, x3 over forty catches, one step per twenty. It falls to x1
        // at the miss and reaches x2 again after twenty more.
        Play play = new Play(Start + Play.Times("catch", 40) + ";miss;" + Play.Times("catch", 20) + ";" + Play.Times("catch", 600));
        Assert.Equal(new[] { 1, 2, 3, 1, 2 }, play.Values("multiplierText").Take(5));
        Assert.Contains("Sound multiplierReset\n", play.After("miss"));
        Assert.Contains("Sound multiplier at pitch 1.01\n", play.After("miss"));
        string[] pitches = play.Output.Split('\n').Where(l => l.StartsWith("Sound multiplier at")).ToArray();
        // From the 31st multiplier sound on, the pitch must stay at 1.21.
        Assert.All(pitches.Skip(30), p => Assert.Equal("Sound multiplier at pitch 1.21", p));
    }

    [Fact]
    public void ALostBallCostsOneResetsTheMultiplierAndReleasesTheNextReserve()
    {
        // Twenty catches build multiplier x2, so the first miss can show the reset to x1 alongside
        // the lost ball.
        Play play = new Play(Start + "wait 1;" + Play.Times("catch", 20) + ";miss;" + Play.Times("miss", 40));
        // After the last catch, index 1 of the split is the output of the first miss.
        string loss = play.After("catch").Split("> miss\n")[1];
        Assert.Contains("ballsText: 99\n", loss);
        Assert.Contains("multiplierText: x1\n", loss);
        // Forty-one misses in all leave 100 - 41 = 59 balls, and the last one removes Ball (41).
        Assert.Contains("- Ball (41)\n", play.After("miss"));
        Assert.Contains("ballsText: 59\n", play.After("miss"));
    }

    [Fact]
    public void DoorsOpenAndCloseAndOnlyOpenDoorsLetBallsThrough()
    {
        // A catch before the doors open prints the closed-doors message and scores nothing, so the
        // single point shown comes from the second catch.
        Play play = new Play("tap StartButtonPressed;catch;tap OpenDoors;catch;tap CloseDoors;miss");
        Assert.Contains("The doors are closed", play.After("tap StartButtonPressed").Split("> tap OpenDoors")[0]);
        Assert.Contains("hidden doorClosed\nshown doorOpened\n", play.Output);
        Assert.Contains("scoreText: 1\n", play.Output);
        Assert.Contains("shown doorClosed\nhidden doorOpened\n", play.After("tap CloseDoors"));
        Assert.Contains("The doors are closed", play.After("miss"));
    }

    [Fact]
    public void PauseFreezesTheGameAndShowsItsInterstitialOnceAScene()
    {
        // While paused for five seconds no cup spawns. Once resumed, the back key opens and then
        // closes the pause screen, and 2.5 s of running spawn the next cup. The interstitial plays
        // only on the first pause.
        Play play = new Play("tap StartButtonPressed;tap PauseButton;wait 5;tap PauseButton;back;back;wait 2.5");
        Assert.Contains("Interstitial at Pause\n", play.After("tap StartButtonPressed"));
        Assert.Contains("shown pauseUI", play.Output);
        Assert.DoesNotContain("Cup", play.After("wait 5").Split("> tap PauseButton")[0]);
        Assert.Contains("hidden pauseUI", play.After("tap PauseButton"));
        Assert.Equal(1, play.Count("Interstitial at Pause"));
        Assert.Contains("shown pauseUI", play.After("tap PauseButton").Split("> back")[1]);
        Assert.Contains("hidden pauseUI", play.After("back"));
        Assert.Contains("+ Cup 0(Clone)", play.After("wait 2.5"));
    }

    [Fact]
    public void GameOverSavesBestsShowsTheTextsHidesTheBannerAndShowsTheInterstitial()
    {
        // Two catches, all balls lost and game over after the wait come first. Then a restart
        // follows, whose menu must show the new best.
        Play play = new Play(Start + "catch;catch;" + Play.Times("miss", 100) + ";wait 6;tap Restart 1;wait 1");
        string over = play.After("wait 6");
        Assert.Contains("Banner hidden\nAnswers LevelEnd: Single Mode, 2\n", over);
        Assert.Contains("Interstitial at Game Over\nshown gameOverUI\n", over);
        Assert.Contains("o_score: 2\no_level: Level 1\no_bestS: 2\no_bestL: Level 1\n", over);
        Assert.Contains("DailyScore=2", play.Prefs);
        Assert.Contains("ChAds=1", play.Prefs);
        Assert.Contains("GameOvers=1", play.Prefs);
        Assert.Contains("MainMenuScript scoreText: 2\n", play.After("tap Restart 1"));
    }

    [Fact]
    public void TheInterstitialShowsOnEveryFifthGameOverCountedAcrossRestarts()
    {
        // With ChAds preloaded at 4, the first game over shows no interstitial and the one after
        // the restart does, so the count survives the reload through prefs.
        Play play = new Play(GameOver + ";tap Restart 1;wait 1;" + GameOver, "ChAds=4");
        Assert.Equal(1, play.Count("Interstitial at Game Over"));
        Assert.Contains("Interstitial at Game Over", play.After("tap Restart 1"));
    }

    [Fact]
    public void TheThirdGameOverAsksToRateAndYesOpensTheStore()
    {
        Play play = new Play(GameOver + ";yes", "GameOvers=2");
        Assert.Contains("Dialog: ", play.Output);
        Assert.Contains("Open URL market://details?id=", play.After("yes"));
    }

    [Fact]
    public void AWatchedVideoGivesFortyBallsOnceARun()
    {
        // The offer appears once after the balls run out. The finished video adds forty balls, and
        // losing those forty ends the run without a second offer.
        Play play = new Play(LoseAll + ";wait 1;tap PlayRewardedVideo;wait 1;" + Play.Times("miss", 40));
        Assert.Contains("shown rewardedVideoUI", play.Output);
        Assert.Contains("Ad rewardedVideo shown: Finished", play.Output);
        Assert.Contains("ballsText: 40\n", play.Output);
        Assert.Contains("+ extraBalls(Clone)", play.Output);
        Assert.Equal(1, play.Count("shown rewardedVideoUI"));
        Assert.Contains("shown gameOverUI", play.After("miss"));
    }

    [Fact]
    public void SkippingOrOpeningTheDoorsAfterASecondDeclinesTheOffer()
    {
        Play skip = new Play(LoseAll + ";tap SkipRewardedVideo");
        Assert.Contains("Animation rewardedVideoUI plays RewardedVideoOut\n", skip.Output);
        Assert.Contains("shown gameOverUI", skip.After("tap SkipRewardedVideo"));
        // Opening the doors 0.5 s into the offer changes nothing. At 1.1 s it declines the offer
        // and the game-over screen shows.
        Play doors = new Play(LoseAll + ";wait 0.5;tap OpenDoors;wait 0.6;tap OpenDoors");
        Assert.DoesNotContain("gameOverUI", doors.After("wait 0.5").Split("> wait 0.6")[0]);
        Assert.Contains("shown gameOverUI", doors.After("wait 0.6"));
    }

    [Fact]
    public void RestartReloadsEvenFromPauseAndBattleModeOpensThroughTheFader()
    {
        // Restart works from the paused state. After the reload, a start and 2.5 s spawn two cups,
        // counted only up to the Multipalyer tap, and that tap fades into scene 2.
        Play play = new Play("tap StartButtonPressed;tap PauseButton;tap Restart 1;wait 1;tap StartButtonPressed;wait 2.5;tap Multipalyer;wait 1");
        Assert.Contains("Banner hidden\n", play.After("tap Restart 1"));
        Assert.Contains("shown fadeImage\n", play.After("tap Restart 1"));
        Assert.Contains("Scene 1 opened\n", play.After("tap Restart 1"));
        Assert.Equal(2, play.After("tap Restart 1").Split("> tap Multipalyer")[0].Split("+ Cup").Length - 1);
        Assert.Contains("Scene 2 opened\n", play.After("wait 1"));
        Assert.Contains("menuPlayer1Total: 0\n", play.After("wait 1"));
    }

    [Fact]
    public void SoundButtonsSwitchTheMusicTheButtonsAndTheGamesSounds()
    {
        // The menu sound button turns sound off before the run, so the catch plays no cup sound.
        // The pause screen's button turns it back on, and SoundSettings=0 is saved.
        Play play = new Play("tap SoundButton;" + Start + "catch;tap PauseButton;tap SoundButtonPause");
        Assert.Contains("Music sound off\nshown soundOnButtonMainMenu\nhidden soundOffButtonMainMenu\n", play.Output);
        Assert.Contains("Ball (1) sound off", play.Output);
        Assert.DoesNotContain("Sound Cup", play.Output);
        Assert.Contains("Music sound on\n", play.After("tap SoundButtonPause"));
        Assert.Contains("SoundSettings=0", play.Prefs);
    }

    [Fact]
    public void RecordingFollowsTheToggleThroughTheRunTheVideoAndTheViewer()
    {
        // Recording is preloaded on. It pauses and resumes around the rewarded video, and stops
        // and replays at game over. Then the toggle turns it off and the same button opens the
        // viewer.
        Play play = new Play(Start + "tap TakeAThumbnail;" + Play.Times("miss", 100) + ";tap PlayRewardedVideo;" + Play.Times("miss", 40)
            + ";wait 1;tap OpenEveryplay;tap ChangeRecordStatus;tap OpenEveryplay", "RecordingBool=1");
        Assert.Contains("Recording started\n", play.Output);
        Assert.Contains("Recording thumbnail taken\n", play.Output);
        Assert.Contains("Recording paused\n", play.After("tap PlayRewardedVideo"));
        Assert.Contains("Recording resumed\n", play.After("tap PlayRewardedVideo"));
        Assert.Contains("shown everyPlayOn\n", play.Output);
        // What follows the last wait and precedes the first OpenEveryplay tap must both stop the
        // recording and replay it.
        Assert.Contains("Recording stopped\n", play.After("wait 1").Split("> tap OpenEveryplay")[0]);
        Assert.Contains("Last recording replayed\n", play.After("wait 1").Split("> tap OpenEveryplay")[0]);
        Assert.Contains("Last recording replayed\n", play.Output.Split("> tap OpenEveryplay")[1]);
        Assert.Contains("shown enableRecordingButton\nhidden disableRecordingButton\n", play.After("tap ChangeRecordStatus"));
        Assert.Contains("Recording viewer shown\n", play.After("tap OpenEveryplay"));
        Assert.Contains("RecordingBool=0", play.Prefs);
    }

    [Fact]
    public void TheLeaderboardConnectsThenShowsAndGetsTheBestAtGameOverAndAtTheNextStart()
    {
        // The first leaderboard tap connects to the game service. The tap at game over shows the
        // board with best 2, and the reopened scene submits the best again.
        Play play = new Play("tap OpenLeaderboard;" + Start + "catch;catch;" + Play.Times("miss", 100) + ";wait 6;tap OpenLeaderboard;tap Restart 1;wait 0.9");
        Assert.Contains("Game service connected\n", play.Output);
        Assert.Contains("Score 2 submitted to Best Score\n", play.After("wait 6"));
        Assert.Contains("Leaderboard Best Score shown, best 2\n", play.After("tap OpenLeaderboard"));
        Assert.Contains("Scene 1 opened\nScore 2 submitted to Best Score\n", play.After("wait 0.9"));
    }

    [Fact]
    public void SharesCarryTheScreenshotWithTheBestScoreAndTheChallengeTheScore()
    {
        // A Twitter share before the screenshot carries no picture. Split on "> tap Share\n" stops
        // at the bare Share tap, because the ShareOn commands continue with more letters after
        // "Share".
        Play play = new Play("tap ShareOnTwitter;tap Share;tap ShareOnTwitter;tap ShareOnFacebook;tap ShareOther;tap Invite");
        Assert.DoesNotContain("picture", play.Output.Split("> tap Share\n")[0]);
        Assert.Contains("Camera cameraForScreenShoot renders\nscoreTextForSharing: 0\n", play.After("tap Share"));
        Assert.Matches("Share to Twitter: .* with a 1024x1024 picture\n", play.After("tap ShareOnTwitter"));
        Assert.Matches("Share to Facebook: .* with a 1024x1024 picture\nAnswers Share: Facebook", play.Output);
        Assert.Matches("Share to The Challenge: .*score more than 0 points", play.Output);
        Assert.Matches("Share to Friend Invite: .*\nAnswers Invite: Invite Button", play.Output);
    }

    [Fact]
    public void PageLinksTryTheAppThenTheWebPageAndRateOpensTheStore()
    {
        // The web page opens after an app link only when no away follows the tap within the wait.
        // The away typed before the first Facebook tap does not block it, but the one after the
        // last tap does.
        Play play = new Play("away;tap OpenFacebookPage;wait 1;away;tap OpenTwitter;wait 1;tap OpenFacebookPage;away;wait 1;tap OnRateButtonClick");
        Assert.Contains("Open URL fb://profile/", play.Output);
        Assert.Contains("Open URL https://www.facebook.com/", play.Output.Split("> tap OpenTwitter")[0]);
        Assert.Contains("Open URL twitter://user?screen_name=", play.Output);
        Assert.Contains("Open URL http://www.twitter.com/", play.Output);
        Assert.DoesNotContain("Open URL https://www.facebook.com/", play.After("tap OpenFacebookPage"));
        Assert.Contains("Open URL market://details?id=", play.After("tap OnRateButtonClick"));
    }
}

/*
 * Runs the single-player loop for a ball-and-cup game. Start loads saved bests and the ad counter.
 * StartButtonPressed spawns the first cup and releases the opening balls. OnTriggerEnter2D counts
 * lost balls until GameOver, and AddScore advances the level and the score multiplier. GameOver
 * first offers one rewarded video that can refill the balls, then saves records, fades the HUD and
 * shows the game-over screen. Most state lives in fields shared by Update, the trigger handler and
 * the coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using ChartboostSDK;
using Fabric.Answers;
using Facebook.Unity;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameController : MonoBehaviour {

  
    public ObscuredInt score = 0, bestScore;
    /// <summary>
    /// tempScoreChanger is the number of balls needed for the next level: 20 at first, then 5 more
    /// after each level-up. watchVideoOnlyOnce is 0 before any rewarded offer, 1 after a watched
    /// video and 2 after a skip.
    /// </summary>
    ObscuredInt tempScoreChanger = 20, level = 1, watchVideoOnlyOnce = 0, bestScoreForLeaderboard, bestLevel;
    public ObscuredInt balls = 100;
    public ObscuredInt scoreMultiplier = 1;
    public GameObject[] cups;
    int color;
    GameObject cup;
    GameObject ball;
    /// <summary>
    /// ballCounter is only compared and reset here; it sets when the multiplier steps up.
    /// ballCounterForLevel drives level-ups and is reset on each one.
    /// </summary>
    public ObscuredInt ballCounter, ballCounterForLevel;
    bool gameOver, gameOverFade;
    public float speed = 1.5f;
    bool gameStarted, pause;

    public GameObject doorClosed, doorOpened;
    public GameObject extraBalls;
    int Sounds;
    public AudioSource levelUpSource;
    public AudioSource endGameSource, multiplier, multiplierReset;
    public Text scoreText, levelText, ballsText;
    bool ballsTextFade;
    bool allObjectFadeGameStart;
    public GameObject rewardedVideoUI, gameOverUI;
    public Image gameOverFader;
    public Button pauseButton;
    public Text multiplierText;
    bool stopScoreMultiplier;
    public float fillrate;
    public GameObject multipleBar;
    public MainMenuScript menuScript;
    public GameObject mainMenuScreen;

    bool rewardedVideoCountDown;
    public Image rewardedCountDownImage;
    public GameObject pauseUI;
    bool quit;
    public Fader fade;

    int ads;
    ObscuredInt dailyScore;
    bool onlyonceadmenu;
 
	void Start ()
	{
        bestScore = ObscuredPrefs.GetInt("100BallzOfflineBestScore");
        bestLevel = ObscuredPrefs.GetInt("100BallzOfflineBestLevel", 1);
        dailyScore = ObscuredPrefs.GetInt("DailyScore");
        bestScoreForLeaderboard = ObscuredPrefs.GetInt("100BallsSezona1"); 
        // Counts game overs for the interstitial rotation read in GameOverwait.
        ads = PlayerPrefs.GetInt("ChAds");
        Sounds = PlayerPrefs.GetInt("SoundSettings");
  
        if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore("Best Score", bestScoreForLeaderboard);
        }

        // Wraps the counter so that values 0 to 4 repeat. Only a run whose counter is 0 at game
        // over shows an interstitial.
        if (ads >= 5)
        {
            ads = 0;
            PlayerPrefs.SetInt("ChAds", ads);
        }
    }

    public void Multipalyer()
    {
        fade.Fade(2);
        Answers.LogContentView("Battle Mode", "Button", "buttonBattleMode", null);
    }
    

    public void StartButtonPressed()
    {
        // Guards against a second press starting another cup spawn and ball-release coroutine.
        if (!gameStarted)
        {
            menuScript.mainAnim.Play();
            StartCoroutine(StartTheGame(1));
            SpawnCups();
            gameStarted = true;
            allObjectFadeGameStart = true;
            // Re-reads the sound setting because it may have changed in the menu since Start; 0
            // means sounds are on throughout this class.
            Sounds = PlayerPrefs.GetInt("SoundSettings");
            menuScript.StartRecord();
            FindObjectOfType<AdManagerScript>().BottomMake();
            Answers.LogLevelStart("Single Mode");

        }
    }

    void AndoridBackButton()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back quits from the menu or the game-over screen; during play it toggles pause
            // through the same PauseButton path.
            if ((!gameStarted && !quit) || (gameOver && !quit))
            {
                Answers.LogCustom("Quit");
                Application.Quit();
            }

            if (!pause && gameStarted && !gameOver)
            {
                PauseButton();
            }
            else if (pause && gameStarted && !gameOver)
            {
                PauseButton();
            }
        }
    }
    public void PauseButton()
    {
        if (!pause)
        {
            // A time scale of zero freezes physics, WaitForSeconds coroutines and the
            // deltaTime-driven fades until resume.
            Time.timeScale = 0;
            pause = true;
            pauseUI.SetActive(true);
            // The pause interstitial is requested at most once per instance of this component,
            // however often the game is paused.
            if (!onlyonceadmenu)
            {
                FindObjectOfType<AdManagerScript>().ShowInterstitial(CBLocation.Pause);
                onlyonceadmenu = true;
            }
           Answers.LogContentView("Pause", "Button", "buttonPause", null);
        }
        else
        {
            Time.timeScale = 1;
            pause = false;
            pauseUI.SetActive(false);
        }
    }

    void Update()
    {

        if (gameStarted && !gameOver)
        {
            // The next cup spawns once the current one moves to x = 1 or less. Cups start at x =
            // 4.5, so exactly one cup is being tracked at a time.
            if (cup.transform.position.x <= 1 && cup != null)
            {
                SpawnCups();
            }
        }

        if (ballsTextFade)
        {
            // Each Lerp step moves a fraction of the remaining distance, so the colour eases
            // toward the target. The flag is cleared once the colour compares equal to the target.
            ballsText.color = Color.Lerp(ballsText.color, new Color32(255, 255, 255, 170), 2f * Time.deltaTime);
            if (ballsText.color == new Color32(255, 255, 255, 170))
            {
                ballsTextFade = false;
            }
        }

        if (allObjectFadeGameStart)
        {
            pauseButton.image.color = Color.Lerp(pauseButton.image.color, new Color32(255, 255, 255, 100), 2f * Time.deltaTime);
            scoreText.color = Color.Lerp(scoreText.color, new Color32(255, 255, 255, 183), 4f * Time.deltaTime);
            levelText.color = Color.Lerp(levelText.color, new Color32(255, 255, 255, (82)), 4f * Time.deltaTime);

        }

        if (gameOverFade)
        {
            ballsText.color = Color.Lerp(ballsText.color, Color.clear, 4f * Time.deltaTime);
            pauseButton.image.color = Color.Lerp(pauseButton.image.color, Color.clear, 4f * Time.deltaTime);
            gameOverFader.color = Color.Lerp(gameOverFader.color, new Color32(255, 255, 255, 235), 4f * Time.deltaTime);
            levelText.color = Color.Lerp(levelText.color, Color.clear, 4f * Time.deltaTime);
            scoreText.color = Color.Lerp(scoreText.color, Color.clear, 4f * Time.deltaTime);
            if (ballsText.color == Color.clear && gameOverFader.color == new Color32(255, 255, 255, 235) && scoreText.color == Color.clear && levelText.color == Color.clear )
            {
                gameOverFade = false;
            }
        }

        if (rewardedVideoCountDown)
        {
            // Subtracting deltaTime / 5 per frame drains a full bar in five seconds, after which
            // the offer is declined automatically.
            rewardedCountDownImage.fillAmount = rewardedCountDownImage.fillAmount - Time.deltaTime / 5;
            if (rewardedCountDownImage.fillAmount <= 0)
            {
                SkipRewardedVideo();
            }
        }

        if(Application.platform == RuntimePlatform.Android)
        {
            AndoridBackButton();
        }
    }
    public void AddScore()
    {
        // Shows the score value that was already updated before this call, then checks for a
        // level-up and charges the multiplier.
        scoreText.GetComponent<Text>().text = score.ToString();
        ChangeLevel();
        CheckForScoreMultiplier();
    }

    void ChangeLevel()
    {
        if (level <= 30)
        {
            // Example: at level 1 the 20th ball raises the level to 2. The threshold becomes 25
            // and speed grows by 0.1.
            if (ballCounterForLevel >= tempScoreChanger)
            {
                // Every even level up to 29 unlocks one more cup prefab. Leaving level 2 lets
                // SpawnCups pick index 0 or 1.
                if (level % 2 == 0 && ballCounterForLevel >= tempScoreChanger && level <= 29)
                {
                    color++;
                }
                level++;
                speed = speed + 0.1f;
                ballCounterForLevel = 0;
                tempScoreChanger = tempScoreChanger + 5;
                // Sends the new speed to this object and its children, which include every spawned
                // cup because SpawnCups parents them here.
                BroadcastMessage("ChangeSpeed", speed);
                if (Sounds == 0)
                {
                    levelUpSource.Play();
                }
            }
        }
        levelText.GetComponent<Text>().text = "Level " + level;

    }

    void SpawnCups()
    {
        // The upper bound of Random.Range for ints is exclusive, so color + 1 includes the newest
        // unlocked cup. The cups array must hold at least color + 1 entries.
        int currentCup = UnityEngine.Random.Range(0, color+1);
        cup = Instantiate(cups[currentCup], new Vector3(4.5f, -2, -0.2f), Quaternion.identity);
        cup.transform.parent = gameObject.transform;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ball")
        {
            // A ball reaching this trigger counts as lost. It breaks the multiplier streak and
            // releases the next waiting ball.
            balls = balls - 1;
            stopScoreMultiplier = true;
            CheckForScoreMultiplier();
            ReleaseBall();
            ballsText.GetComponent<Text>().text = balls.ToString();

            if (balls == 0)
            {
                GameOver();
            }
        }
    }

    void ReleaseBall()
    {
        // Waiting balls are found by name. After the first loss, balls is 99, so "Ball (41)" is
        // released, following the 40 released by StartTheGame.
        ball = GameObject.Find("Ball (" + (140 - balls) + ")");
        if (ball == null)
        {
            return;
        }
        ball.GetComponent<Rigidbody2D>().isKinematic = false;
        ball.GetComponent<BallScript>().CheckForSound();
    }

    private void CheckForScoreMultiplier()
    {
        if (!stopScoreMultiplier)
        {
            // Each scored ball adds 0.05 to the bar, so 20 scores fill it from 0 to 1.
            fillrate = fillrate + 0.05f;
            multipleBar.GetComponent<Image>().fillAmount = fillrate;
            if (ballCounter >= 20)
            {
                scoreMultiplier++;
                BroadcastMessage("ChangeMultiplier", scoreMultiplier);
                ballCounter = 0;
                fillrate = 0;
                multipleBar.GetComponent<Image>().fillAmount = 0;
                if (Sounds == 0)
                {
                    // The step-up sound rises in pitch by 0.01 per multiplier increase until it
                    // reaches about 1.2.
                    if (multiplier.pitch < 1.2f)
                    {
                        multiplier.pitch = multiplier.pitch + 0.01f;
                    }

                    multiplier.Play();
                }
            }
        }
        else
        {
            if (stopScoreMultiplier)
            {
                // The reset sound plays only if a streak of at least x2 was actually lost.
                if (Sounds == 0 && scoreMultiplier >= 2)
                {
                    multiplier.pitch = 1f;
                    multiplierReset.Play();
                }


                // Resetting to 1 and broadcasting it keeps children that use the multiplier in
                // step with the bar and label.
                scoreMultiplier = 1;
                BroadcastMessage("ChangeMultiplier", scoreMultiplier);
                stopScoreMultiplier = false;
                ballCounter = 0;
                fillrate = 0;
                multipleBar.GetComponent<Image>().fillAmount = 0;
            }
        }
        multiplierText.text = "x" + scoreMultiplier;
    }

    public void OpenDoors()
    {
        if (!gameOver)
        {
            doorClosed.SetActive(false);
            doorOpened.SetActive(true);
        }

        // Once at least a fifth of the countdown bar has drained, the door opening also declines
        // the pending video offer.
        if (rewardedVideoCountDown && rewardedCountDownImage.fillAmount<=0.8f)
        {
            SkipRewardedVideo();
        }
    }
    public void CloseDoors()
    {
        doorClosed.SetActive(true);
        doorOpened.SetActive(false);
    }

    private void CheckAndSaveScore()
    {
        // Three records are kept apart: best level, all-time best score and the leaderboard season
        // best. Only the season best is submitted when connected.
        if (bestLevel < level)
        {
            ObscuredPrefs.SetInt("100BallzOfflineBestLevel", level);
            bestLevel = level;
        }

        if (bestScore < score)
        {
            ObscuredPrefs.SetInt("100BallzOfflineBestScore", score);
            bestScore = score;
        }
        if (bestScoreForLeaderboard < score)
        {
            ObscuredPrefs.SetInt("100BallsSezona1", score);
            bestScoreForLeaderboard = score;
        }


        if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore("Best Score", bestScoreForLeaderboard);
        }
      
        // The daily score is written only when beaten. The cached dailyScore field is not updated
        // here.
        if (dailyScore < score)
        {
            ObscuredPrefs.SetInt("DailyScore", score);
        }
    }

    private void GameOver()
    {
        CheckAndSaveScore();
        // The first game over with a video ready shows the offer instead of ending the run. Skip
        // and watch both set watchVideoOnlyOnce to a non-zero value, so a later call takes the
        // else branch.
        if (Advertisement.IsReady("rewardedVideo") && watchVideoOnlyOnce == 0)
        {
            OpenRewardedVideoLabel();
            rewardedVideoCountDown = true;
            if (Sounds == 0)
            {
                endGameSource.Play();
            }
        }
        else
        {
            // A value of 2 means the end sound already played when the offer appeared, so it is
            // not repeated.
            if(watchVideoOnlyOnce != 2)
            {
                if (Sounds == 0)
                {
                    endGameSource.Play();
                }
            }
            menuScript.SetMetadata(score, bestScore);
            StartCoroutine(GameOverwait());
            // Setting gameOver stops cup spawning in Update and makes the door open no longer
            // change the doors.
            gameOver = true;
            AppLaunchScript.CheckForRateMyApp();
            gameOverFade = true;
            menuScript.CheckEveryplay();
            menuScript.o_bestS.text = bestScore.ToString();
            menuScript.o_bestL.text = "Level " + bestLevel;
            menuScript.o_score.text = score.ToString();
            menuScript.o_level.text = "Level " + level;
            gameOverUI.SetActive(true);
            FindObjectOfType<AdManagerScript>().HideBannerAd();
            Answers.LogLevelEnd("Single Mode", score);
        }
    }

    IEnumerator GameOverwait()
    {
        // The half-second wait comes before the recording is stopped, its metadata set and the
        // clip played and shared.
        yield return new WaitForSeconds(0.5f);
        menuScript.StopRecording();
        menuScript.SetMetadata(score, bestScore);
        menuScript.PlayLastRecord();
        menuScript.Share();
        yield return new WaitForSeconds(0.2f);

        // Interstitial rotation: with the counter wrapped at Start, the game-over ad appears only
        // on the run whose counter is 0.
        if(ads == 0)
        {
            FindObjectOfType<AdManagerScript>().ShowInterstitial(CBLocation.GameOver);
        }
        ads++;
        
        PlayerPrefs.SetInt("ChAds", ads);


    }
    private void OpenRewardedVideoLabel()
    {
        rewardedVideoUI.SetActive(true);
    }
    public void PlayRewardedVideo()
    {
        // Recording is paused while the video shows and resumed only when the result is Finished.
        menuScript.PauseRecording();
		rewardedVideoCountDown = false;
      
		ShowOptions options = new ShowOptions { resultCallback = HandleShowResultt };
		Advertisement.Show("rewardedVideo", options);
        Answers.LogCustom("Play Rewarded Video");
    }

    public void SkipRewardedVideo()
    {
        rewardedVideoCountDown = false;
        // Marking the offer as declined makes the following GameOver call finish the run instead
        // of offering again.
        watchVideoOnlyOnce = 2;
        GameOver();
        rewardedVideoUI.GetComponent<Animation>().Play("RewardedVideoOut");
        Answers.LogCustom("Skip Rewarded Video");
    }

    public void RewardedVideoCompleted()
    {
        Instantiate(extraBalls, Vector2.zero, Quaternion.identity);
        // The refill is fixed at 40, whatever was left. The label is cleared to transparent so the
        // StartTheGame release can fade it back in.
        balls = 40;
        ballsText.GetComponent<Text>().text = balls.ToString();
        ballsText.GetComponent<Text>().color = Color.clear;
        // Starting from 0, this leaves 1, so a later GameOver skips the offer and also plays the
        // end sound.
        watchVideoOnlyOnce++;
        rewardedVideoUI.GetComponent<Animation>().Play("RewardedVideoOut");
        StartCoroutine(StartTheGame(1));
    }

	private void HandleShowResultt(ShowResult result)
	{
		// Only a finished video grants balls. A skipped or failed result just logs and does not
		// change game state here.
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("Video completed. User got 40 extra balls.");
            menuScript.ResumeRecording();
            RewardedVideoCompleted();
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}

    IEnumerator StartTheGame(int i)
    {
        // Releases "Ball (1)" to "Ball (40)" 0.01 seconds apart and stops early at the first
        // missing name.
        while (i < 41)
        {
            ball = GameObject.Find("Ball (" + i + ")");
            if (ball == null)
            {
                break;
            }
            ball.GetComponent<Rigidbody2D>().isKinematic = false;
            ball.GetComponent<BallScript>().CheckForSound();
                i ++;
            // After the 39th release, i becomes 40 and triggers the HUD fade and menu hide; Ball
            // (40) is then released on the final pass.
            if (i == 40)
            {
                ballsTextFade = true;
                allObjectFadeGameStart = false;
                mainMenuScreen.SetActive(false);
            }
            yield return new WaitForSeconds(0.01f);
        }
    }

    public void Restart(int n)
    {
        FindObjectOfType<AdManagerScript>().HideBannerAd();
         // Records are saved before the fade so that a restart or exit in mid-run still keeps any
         // new best.
         CheckAndSaveScore();
         fade.Fade(n);
        // Any active recording is stopped before leaving.
        if (Everyplay.IsRecording())
        {
            Everyplay.StopRecording();
            Answers.LogCustom("Stop Recording");
        }
        Answers.LogContentView("Restart Single Mode", "Button", "buttonRestartSingle", null);

    }
}

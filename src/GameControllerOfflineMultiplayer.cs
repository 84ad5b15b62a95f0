/*
 * Runs the two-player battle mode on one screen, with player 1's cups in the lower half and player
 * 2's mirrored above, each player starting from ballsPlayer1 or ballsPlayer2 (50 by default).
 * StartButtonPressed releases the first 26 balls per side and spawns a cup pair. From then on
 * Update spawns a new pair whenever player 1's newest cup passes x = 1. Each tagged ball entering
 * this object's trigger costs its owner one ball and releases the next one, and at zero that
 * player is out. CheckForGameOver then decides when the match ends, and FinalGameOver runs once to
 * record a win for the higher scorer and show the result.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameControllerOfflineMultiplayer : MonoBehaviour
{
    public GameObject[] cups;
    /// <summary>
    /// Highest cup index SpawnCups may pick; it starts at 0, so only cups[0] appears until
    /// ChangeLevel raises it.
    /// </summary>
    private int color;
    private GameObject cupPlayer1;
    private GameObject cupPlayer2;
    private GameObject ballPlayer1, ballPlayer2;
    public ObscuredInt scorePlayer1 = 0;
    public ObscuredInt scorePlayer2 = 0;

    public ObscuredInt totalScorePlayer1 = 0;
    public ObscuredInt totalScorePlayer2 = 0;
    /// <summary>
    /// Counted balls needed for the next level: 40 for the first level-up, then 10 more after each
    /// one (40, 50, 60, ...).
    /// </summary>
    private ObscuredInt tempScoreChanger = 40;

    private ObscuredInt level = 1;
    private ObscuredInt bestLevel;
    public ObscuredInt ballsPlayer1 = 50;
    public ObscuredInt ballsPlayer2 = 50;
    public int ballCounter;
    /// <summary>
    /// Compared with tempScoreChanger in ChangeLevel and reset to 0 on every level-up; this class
    /// does not raise it.
    /// </summary>
    public int ballCounterForLevel;
    private bool gameOverPlayer1;
    private bool gameOverPlayer2;
    private bool gameStarted;
    private bool gameOverFinal;
    private bool quit;

    /// <summary>
    /// Games since the last interstitial, saved as ChAds. An interstitial is shown only when it is
    /// 0.
    /// </summary>
    private int ads;

    public GameObject doorClosedPlayer1;
    public GameObject doorOpenedPlayer1;

    public GameObject doorClosedPlayer2;
    public GameObject doorOpenedPlayer2;


    /// <summary>
    /// 0 means sound on, matching the value the menu's sound button writes, so level-up and
    /// game-over sounds play only when it is 0.
    /// </summary>
    private int sounds;
    public AudioSource levelUpSource;

    public ObscuredInt scoreMultiplier = 1;

    /// <summary>
    /// Rises by 0.1 per level and is broadcast as ChangeSpeed, e.g. 1.5 at level 1 and 1.8 at level
    /// 4.
    /// </summary>
    public float speed = 1.5f;

    public Text scoreTextPlayer1;
    public Text scoreTextPlayer2;
    public Text levelTextPlayer1;
    public Text levelTextPlayer2;
    public Text ballsTextPlayer1;
    public Text ballsTextPlayer2;
    private bool ballsTextFade;

    public Animation mainAnim;

    public Text menuPlayer1Total;
    public Text menuPlayer2Total;

    public Text gameOverPlayer1Total;
    public Text gameOverPlayer2Total;

    public Text gameOverText1;
    public Text gameOverText2;

    public GameObject gameOverUI;

    public AudioSource gameOverAudio;

    public Fader fade;

    /// <summary>
    /// Picks where the next banner goes: true puts it at the bottom, false at the top. It is
    /// flipped and saved on every start, so games alternate.
    /// </summary>
    private bool player1Ad;

    void Start()
    {

        sounds = PlayerPrefs.GetInt("SoundSettings");
        ads 						= PlayerPrefs.GetInt("ChAds");
        totalScorePlayer1 			= ObscuredPrefs.GetInt("Player1ScoreBattle");
        totalScorePlayer2 			= ObscuredPrefs.GetInt("Player2ScoreBattle");

        player1Ad                                               = ObscuredPrefs.GetBool("AdsMultiplayer", true);

        menuPlayer1Total.text										= totalScorePlayer1.ToString();
        menuPlayer2Total.text										= totalScorePlayer2.ToString();

        // A saved count of 5 or more starts over at 0, so the next finished game shows an
        // interstitial again.
        if (ads >= 5)
        {
            ads 						= 0;
            PlayerPrefs.SetInt("ChAds", ads);
        }
    }

    public void StartButtonPressed()
    {
        // SpawnCups runs before gameStarted is set, so cupPlayer1 exists by the time Update reads
        // its position; the flag also lets the doors open.
        StartCoroutine(StartTheGame(1));
        SpawnCups();
        gameStarted = true;
        mainAnim.Play();

        // The banner side is saved after each choice, so the alternation carries over to the next
        // scene load; the default true gives the bottom first.
        if (player1Ad == true)
        {
            FindObjectOfType<AdManagerScript>().BottomMake();
            player1Ad = false;
            ObscuredPrefs.SetBool("AdsMultiplayer", player1Ad);
        }
        else
        {
            FindObjectOfType<AdManagerScript>().TopMake();

            player1Ad = true;
            ObscuredPrefs.SetBool("AdsMultiplayer", player1Ad);
        }

        Fabric.Answers.Answers.LogLevelStart("Battle Mode", null);
    }

    void Update()
    {
        if (gameStarted == true)
        {
            if (gameOverFinal == false)
            {
                // Only player 1's cup is checked, but both cups of a pair are created together, so
                // this paces both players. Cups spawn at x = 4.5, so a new pair appears each time
                // the newest one has moved 3.5 units.
                if (cupPlayer1.transform.position.x <= 1f && cupPlayer1 != null)
                {
                    SpawnCups();
                }
            }
        }



        // Moves both ball counters toward translucent white (alpha 170) by a factor of 2 ×
        // deltaTime per frame. The fade stops once player 1's text reaches the target, and player
        // 2's takes the same steps.
        if (ballsTextFade == true)
        {
            ballsTextPlayer1.color                  = Color.Lerp(ballsTextPlayer1.color, new Color32(255, 255, 255, 170), 2f*Time.deltaTime);
            ballsTextPlayer2.color                  = Color.Lerp(ballsTextPlayer2.color, new Color32(255, 255, 255, 170), 2f*Time.deltaTime);
			
            if (ballsTextPlayer1.color == new Color32(255, 255, 255, 170))
            {
                ballsTextFade                   = false;
            }
        }

        
        if(Application.platform == RuntimePlatform.Android)
        {
            AndoridBackButton();
        }
    }

    /// <summary>
    /// Shows scorePlayer1 as set by the caller; this method does not change it. If player 2 is
    /// already out, the check can end the match as soon as player 1's score passes player 2's.
    /// </summary>
    public void AddScorePlayer1()
    {
        if (gameOverPlayer2 == true)
        {
            CheckForGameOver();
        }

        scoreTextPlayer1.GetComponent<Text>().text = scorePlayer1.ToString();
        ChangeLevel();
    }

    /// <summary>
    /// Mirror of AddScorePlayer1 with the players swapped.
    /// </summary>
    public void AddScorePlayer2()
    {
        if (gameOverPlayer1 == true)
        {
            CheckForGameOver();
        }

        scoreTextPlayer2.GetComponent<Text>().text = scorePlayer2.ToString();
        ChangeLevel();
    }

    /// <summary>
    /// Levels up once the counted balls reach tempScoreChanger, and the highest reachable level is
    /// 31. Each level-up adds 0.1 to speed and 10 to the threshold. When the level before the step
    /// is even and at most 29, color also grows so one more cup type can spawn. Example: at level 2
    /// with 50 counted balls, color goes from 0 to 1, level to 3, speed to 1.7 and the threshold to
    /// 60.
    /// </summary>
    private void ChangeLevel()
    {

        if (level <= 30)
        {
            if (ballCounterForLevel >= tempScoreChanger)
            {

                if ((level % 2 == 0) && level <= 29 && ballCounterForLevel >= tempScoreChanger)
                {
                    color++;
                }
                level++;
                speed += 0.1f;

                ballCounterForLevel = 0;

                tempScoreChanger += 10;

                // BroadcastMessage reaches this object and all its children, and SpawnCups parents
                // cups here, so existing cups get the new speed.
                BroadcastMessage("ChangeSpeed", speed);
                if (sounds == 0)
                {
                    levelUpSource.Play();

                }
            }
        }


        // The level text is refreshed on every call, even without a level-up.
        levelTextPlayer1.GetComponent<Text>().text = "Level " + level;
        levelTextPlayer2.GetComponent<Text>().text = "Level " + level;
    }


    /// <summary>
    /// Both players get the same random cup type, with an index from 0 through color, because the
    /// integer Random.Range excludes its upper bound. Player 2's copy sits at the mirrored position
    /// and is flipped on both axes, which turns it 180 degrees.
    /// </summary>
    private void SpawnCups()
    {
        int randomCup = Random.Range(0, color + 1);
        cupPlayer1 = Instantiate(cups[randomCup], new Vector3(4.5f, -3.25f, -0.2f), Quaternion.identity) as GameObject;
        cupPlayer1.transform.parent = transform;

        cupPlayer2 = Instantiate(cups[randomCup], new Vector3(-4.5f, 3.25f, -0.2f), Quaternion.identity) as GameObject;
        cupPlayer2.transform.localScale = new Vector3(-1f, -1f, 1f);

        cupPlayer2.transform.parent = transform;
    }

    /// <summary>
    /// Before checking this player's own count, the other player's out state is checked, so a score
    /// passed earlier can end the match. Reaching zero then marks this player out.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "BallPlayer1")
        {
            ballsPlayer1--;


            ReleaseBallPlayer1();
            ballsTextPlayer1.GetComponent<Text>().text = ballsPlayer1.ToString();

            if (gameOverPlayer2 == true)
            {
                CheckForGameOver();
            }

            if (ballsPlayer1 == 0)
            {
                GameOver(true);
            }

        }

        if (other.tag == "BallPlayer2")
        {
            ballsPlayer2--;


            ReleaseBallPlayer2();
            ballsTextPlayer2.GetComponent<Text>().text = ballsPlayer2.ToString();

            if (gameOverPlayer1 == true)
            {
                CheckForGameOver();
            }

            if (ballsPlayer2 == 0)
            {
                GameOver(false);
            }

        }
    }

    /// <summary>
    /// Maps the remaining count to the next waiting ball by name. Since 26 balls were dropped at
    /// the start, 49 left frees Ball (27) and 48 left frees Ball (28). A name with no matching
    /// object is skipped.
    /// </summary>
    private void ReleaseBallPlayer1()
    {

        ballPlayer1 = GameObject.Find("Ball (" + (76 - ballsPlayer1) + ")");

        if (ballPlayer1 == null)
        {
            return;
        }
        ballPlayer1.GetComponent<Rigidbody2D>().isKinematic = false;
    }

    /// <summary>
    /// Same mapping for player 2's balls, which use the Ball1 prefix.
    /// </summary>
    private void ReleaseBallPlayer2()
    {

        ballPlayer2 = GameObject.Find("Ball1 (" + (76 - ballsPlayer2) + ")");

        if (ballPlayer2 == null)
        {
            return;
        }
        ballPlayer2.GetComponent<Rigidbody2D>().isKinematic = false;
    }




    /// <summary>
    /// Doors open only after the game has started and while this player is not out; closing has no
    /// condition.
    /// </summary>
    public void OpenDoorsPlayer1()
    {
        if (gameOverPlayer1 == false)
        {
            if (gameStarted == true)
            {
                doorClosedPlayer1.SetActive(false);
                doorOpenedPlayer1.SetActive(true);
            }
        }
    }

    public void CloseDoorsPlayer1()
    {
        doorClosedPlayer1.SetActive(true);
        doorOpenedPlayer1.SetActive(false);
    }

    public void OpenDoorsPlayer2()
    {
        if (gameOverPlayer2 == false)
        {
            if (gameStarted == true)
            {
                doorClosedPlayer2.SetActive(false);
                doorOpenedPlayer2.SetActive(true);
            }
        }
    }

    public void CloseDoorsPlayer2()
    {
        doorClosedPlayer2.SetActive(true);
        doorOpenedPlayer2.SetActive(false);
    }

    /// <summary>
    /// When exactly one player is out, the match ends only once the remaining player's score is
    /// strictly higher, and a tie keeps it going. Every caller runs this only after at least one
    /// player is out, so the last branch means both are out. Example: player 1 is out at 120 while
    /// player 2 plays on at 100, so play continues until player 2 passes 120 or also runs out.
    /// </summary>
    void CheckForGameOver()
    {
        if (gameOverPlayer1 == true && gameOverPlayer2 == false)
        {
            if (scorePlayer2 > scorePlayer1 || gameOverPlayer2 == true)
            {
                FinalGameOver();
            }
        }
        else
        if (gameOverPlayer2 == true && gameOverPlayer1 == false)
        {
            if (scorePlayer1 > scorePlayer2 || gameOverPlayer1 == true)
            {
                FinalGameOver();
            }
        }
        else
        {
            FinalGameOver();
        }
    }

    void GameOver(bool isPlayer1)
    {

        if (isPlayer1 == true)
        {
            gameOverPlayer1 = true;
            Debug.Log("Player1 off");

            CheckForGameOver();
        }
        else
        {
            gameOverPlayer2 = true;
            Debug.Log("Player2 off");
            CheckForGameOver();
        }

    }

    /// <summary>
    /// Asks for confirmation; only a Yes answer zeroes both saved win totals, through resetit.
    /// </summary>
    public void ResetButton()
    {

        MobileNativeDialog dialog = new MobileNativeDialog("Are you sure?", "You will start from 0 again.", "Yes", "No");
        dialog.OnComplete += OnDialogCloseExit;

        Fabric.Answers.Answers.LogContentView("Reset Battle Mode", "Button", "buttonResetBattleMode", null);
    }

    public void SinglePlayer()
    {

        fade.Fade(1);
        Fabric.Answers.Answers.LogContentView("Single Mode", "Button", "buttonSingleMode", null);
    }

    public void Restart()
    {
        fade.Fade(2);

        Fabric.Answers.Answers.LogContentView("Restart Battle Mode", "Button", "buttonRestartBattleMode", null);
    }

    //Dialog close
    void OnDialogCloseExit(MNDialogResult result)
    {
        switch (result)
        {
            case MNDialogResult.YES:

                StartCoroutine(resetit());
                break;
            case MNDialogResult.NO:
                break;
        }
    }

    /// <summary>
    /// Zeroes and saves each player's total one frame apart, then shows 0 for both in the game-over
    /// panel.
    /// </summary>
    IEnumerator resetit()
    {
        totalScorePlayer1 = 0;
        ObscuredPrefs.SetInt("Player1ScoreBattle", totalScorePlayer1);
        yield return new WaitForEndOfFrame();

        totalScorePlayer2 = 0;
        ObscuredPrefs.SetInt("Player2ScoreBattle", totalScorePlayer2);
        yield return new WaitForEndOfFrame();

        gameOverPlayer1Total.text 							= "0";
        gameOverPlayer2Total.text							= "0";
    }


    /// <summary>
    /// gameOverFinal makes the body run once even if several checks reach it. It also stops cup
    /// spawning in Update and lets the back key quit. Only a strictly higher score earns a win,
    /// added to that player's saved total, and a draw saves nothing.
    /// </summary>
    private void FinalGameOver()
    {

        if (gameOverFinal == false)
        {
            FindObjectOfType<AdManagerScript>().HideBannerAd();

            if (sounds == 0)
            {
                gameOverAudio.Play();

            }
            gameOverFinal = true;


            gameOverUI.SetActive(true);
            AppLaunchScript.CheckForRateMyApp();
            StartCoroutine(waitabit());


            if (scorePlayer1 > scorePlayer2)
            {


                totalScorePlayer1++;

                ObscuredPrefs.SetInt("Player1ScoreBattle", totalScorePlayer1);


                gameOverPlayer1Total.text = "" + totalScorePlayer1;
                gameOverPlayer2Total.text = "" + totalScorePlayer2;

                gameOverText1.text = "YOU WON";
                gameOverText2.text = "YOU LOST";
            }
            else if (scorePlayer2 > scorePlayer1)
            {


                totalScorePlayer2++;

                ObscuredPrefs.SetInt("Player2ScoreBattle", totalScorePlayer2);


                gameOverPlayer1Total.text = "" + totalScorePlayer1;
                gameOverPlayer2Total.text = "" + totalScorePlayer2;

                gameOverText1.text = "YOU LOST";
                gameOverText2.text = "YOU WON";
            }
            else
            {
                gameOverPlayer1Total.text = "" + totalScorePlayer1;
                gameOverPlayer2Total.text = "" + totalScorePlayer2;

                gameOverText1.text = "DRAW";
                gameOverText2.text = "DRAW";
            }

            Fabric.Answers.Answers.LogLevelEnd("Battle Mode", null, null, null);
        }
    }

    /// <summary>
    /// Shows an interstitial only when the counter is 0, then counts this game and saves it. A
    /// counter of 0 shows an ad and saves 1, while counters 1 to 4 only increment.
    /// </summary>
    IEnumerator waitabit()
    {
        yield return new WaitForSeconds(0.3f);

        if (ads == 0)
        {
            FindObjectOfType<AdManagerScript>().ShowInterstitial(ChartboostSDK.CBLocation.TurnComplete);
        }

        ads++;
        PlayerPrefs.SetInt("ChAds", ads);

    }

    /// <summary>
    /// Escape quits only before a game starts or after the match has ended, never mid-game.
    /// </summary>
    void AndoridBackButton()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(gameStarted == false && quit == false)
            {
                Fabric.Answers.Answers.LogCustom("Quit", null);

                Application.Quit();
            }
            else
                if(gameOverFinal == true && quit == false)
                {
                    Fabric.Answers.Answers.LogCustom("Quit", null);

                    Application.Quit();
                }
        }
    }

    /// <summary>
    /// Frees Ball (i) and Ball1 (i) for i from the argument through 26, one pair every 0.01
    /// seconds. The loop stops at the first name with no object, so player 1's ball of that pair
    /// may already be freed. When i becomes 26, the counter fade starts and the intro animation
    /// object is switched off, one pair before the loop ends.
    /// </summary>
    IEnumerator StartTheGame(int i)
    {
        while (i < 27)
        {
            ballPlayer1 = GameObject.Find("Ball (" + i + ")");
            if (ballPlayer1 == null)
            {
                break;
            }

            ballPlayer1.GetComponent<Rigidbody2D>().isKinematic = false;

            ballPlayer2 = GameObject.Find("Ball1 (" + i + ")");
            if (ballPlayer2 == null)
            {
                break;
            }
            ballPlayer2.GetComponent<Rigidbody2D>().isKinematic = false;

            i++;

            if (i == 26)
            {
                ballsTextFade               = true;
                mainAnim.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.01f);
        }
    }

}

/*
 * Drives the main and pause menus: it shows the saved best score and level, toggles sound through
 * the shared SoundSettings value and the static Music.audioKey, and manages the gameplay recording
 * option. The recording buttons appear when the saved REC value is at least 1 or when the recorder
 * later reports it is ready; on a not-ready report the rate button takes their place. Share
 * renders a score card into rendTex and keeps it in image2share for the Twitter and Facebook share
 * methods. The social page buttons try the native app before a web page.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainMenuScript : MonoBehaviour
{

    public GameObject soundOnButtonMainMenu;
    public GameObject soundOffButtonMainMenu;

    public GameObject enableRecordingButton;
    public GameObject disableRecordingButton;

    public GameObject rateMyGame;

    public GameObject soundOnButtonPause;
    public GameObject soundOffButtonPause;

    public Text scoreText;
    public Text levelText;

    public Text o_score;
    public Text o_level;

    public Text o_bestS;
    public Text o_bestL;

    /// <summary>
    /// Saved as RecordingBool. ChangeRecordStatus only stores 0 or 1, so the != 0 and == 1 checks
    /// below agree for values it wrote.
    /// </summary>
    public int recordingEnabled;

    /// <summary>
    /// 1 means sound off and 0 means on, the same value the battle controller reads.
    /// </summary>
    private int Sounds;

    private ObscuredInt bestScore;
    private ObscuredInt bestLevel;

    public Animation mainAnim;

    public GameController controller;

    /// <summary>
    /// Set by OnApplicationPause and read by the social-link coroutines to tell whether the app
    /// link opened.
    /// </summary>
    private bool mIsAppLeft;

    public Camera virtualCamera;
    public Text scoreTextForSharing;
    public GameObject canvas4share;

    public GameObject cameraForScreenShoot;
    public RenderTexture rendTex;
    /// <summary>
    /// Last rendered share image; it stays null until Share's coroutine has finished once and is
    /// replaced on each Share.
    /// </summary>
    public Texture2D image2share;

    private int isRecordingSupported;

    public GameObject everyPlayOn;
    public GameObject everyPlayOff;

    public const string rateURL = "market://details?id=com.syvolia.game100balls";

    void Start()
    {
        recordingEnabled                = PlayerPrefs.GetInt("RecordingBool");
        bestScore                       = ObscuredPrefs.GetInt("100BallzOfflineBestScore");
        bestLevel                       = ObscuredPrefs.GetInt("100BallzOfflineBestLevel", 1);
        isRecordingSupported            = PlayerPrefs.GetInt("REC");

        scoreText.text                  = bestScore.ToString();
        levelText.text                  = ("Level " + bestLevel);
        Sounds                          = PlayerPrefs.GetInt("SoundSettings");

        if (Sounds == 0)
        {
            soundOffButtonMainMenu.SetActive(true);
            soundOnButtonMainMenu.SetActive(false);
        }
        else
        {
            soundOffButtonMainMenu.SetActive(false);
            soundOnButtonMainMenu.SetActive(true);
        }


        // Without REC the buttons are left as they are until OnReadyForRecording runs.
        if (isRecordingSupported >= 1)
        {
            if (recordingEnabled == 0)
            {
                enableRecordingButton.SetActive(true);
                disableRecordingButton.SetActive(false);
                rateMyGame.SetActive(false);
            }
            else
            {
                enableRecordingButton.SetActive(false);
                disableRecordingButton.SetActive(true);
                rateMyGame.SetActive(false);
            }
        }

        Everyplay.ReadyForRecording += OnReadyForRecording;
    }

    /// <summary>
    /// Unsubscribes after the first ready report, so later reports are ignored. A not-ready report
    /// keeps the subscription and swaps the recording buttons for the rate button.
    /// </summary>
    public void OnReadyForRecording(bool enabled)
    {
        if (enabled)
        {
            Everyplay.ReadyForRecording -= OnReadyForRecording;

            if (recordingEnabled == 0)
            {
                enableRecordingButton.SetActive(true);
                disableRecordingButton.SetActive(false);
                rateMyGame.SetActive(false);
            }
            else
            {
                enableRecordingButton.SetActive(false);
                disableRecordingButton.SetActive(true);
                rateMyGame.SetActive(false);
            }
        }
        else
        {
            enableRecordingButton.SetActive(false);
            disableRecordingButton.SetActive(false);
            rateMyGame.SetActive(true);
        }
    }

    /// <summary>
    /// Each recording wrapper from here on does nothing while recordingEnabled is 0.
    /// </summary>
    public void StartRecord()
    {
        if (recordingEnabled != 0)
        {
            Everyplay.StartRecording();

            Fabric.Answers.Answers.LogCustom("Start Recording", null);

        }
    }

    public void TakeAThumbnail()
    {
        if (recordingEnabled != 0)
        {
            if (Everyplay.IsRecording())
            {
                Everyplay.TakeThumbnail();
            }
        }
    }

    public void StopRecording()
    {
        if (recordingEnabled != 0)
        {
            Everyplay.StopRecording();

            Fabric.Answers.Answers.LogCustom("Stop Recording", null);

        }
    }

    public void PlayLastRecord()
    {

        if (recordingEnabled != 0)
        {
            Everyplay.PlayLastRecording();
        }
    }

    public void PauseRecording()
    {
        if (recordingEnabled != 0)
        {
            Everyplay.PauseRecording();
        }
    }
    public void ResumeRecording()
    {
        if (recordingEnabled != 0)
        {
            Everyplay.ResumeRecording();
        }
    }

    public void SetMetadata(ObscuredInt score, ObscuredInt scoreBest)
    {
        Everyplay.SetMetadata("bestscore", scoreBest);
        Everyplay.SetMetadata("score", score);
    }

    /// <summary>
    /// When not connected it only starts a connection; the leaderboard opens on a later press once
    /// connected.
    /// </summary>
    public void OpenLeaderboard()
    {
        if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            UM_GameServiceManager.Instance.ShowLeaderBoardUI("Best Score");
            Fabric.Answers.Answers.LogContentView("Open Leaderboard", "Buttons", "buttonLeaderboard", null);
        }
        else
        {
            UM_GameServiceManager.Instance.Connect();
        }
    }

    /// <summary>
    /// Only the value 1 counts as on here.
    /// </summary>
    public void CheckEveryplay()
    {
        if (recordingEnabled == 1)
        {
            everyPlayOn.SetActive(true);
            everyPlayOff.SetActive(false);
        }
        else
        {
            everyPlayOn.SetActive(false);
            everyPlayOff.SetActive(true);
        }
    }

    /// <summary>
    /// With recording on it replays the last recording; otherwise it opens the recorder's own view.
    /// </summary>
    public void OpenEveryplay()
    {

        if (recordingEnabled == 1)
        {
            Everyplay.PlayLastRecording();
        }
        else
        {
            Everyplay.Show();
        }
        Fabric.Answers.Answers.LogContentView("Open Everyplay", "Buttons", "buttonEveryplay", null);
    }

    public void ShareOnTwitter()
    {
        UM_ShareUtility.TwitterShare("Beat my score! #100BallsGame Play 4 FREE: http://onelink.to/play100balls", image2share);

        Fabric.Answers.Answers.LogShare("Twitter", "Beat my score", null, "twittershare", null);
    }

    public void ShareOnFacebook()
    {


        UM_ShareUtility.FacebookShare("Beat my score! #100BallsGame Play 4 FREE: http://onelink.to/play100balls", image2share);

        Fabric.Answers.Answers.LogShare("Facebook", null, null, "facebookshare", null);
    }

    /// <summary>
    /// Uses the current score of the GameController found in the scene, not the best score the
    /// Share image shows.
    /// </summary>
    public void ShareOther()
    {
        ObscuredInt temp 				= FindObjectOfType<GameController>().score;
        UM_ShareUtility.ShareMedia("The Challenge", "Let’s see if you can score more than " + temp + " points in 100 Balls. http://onelink.to/play100balls");
        Fabric.Answers.Answers.LogContentView("Challenge Friend", "Buttons", "buttonChallenge", null);
    }

    /// <summary>
    /// The text is set before rendering so the captured image shows the controller's best score.
    /// </summary>
    public void Share()
    {
        scoreTextForSharing.text = (controller.bestScore).ToString();
        StartCoroutine(screenshoot());
    }

    /// <summary>
    /// Waiting for end of frame lets the newly activated share canvas be drawn before rendering.
    /// ReadPixels copies from RenderTexture.active, so that is set to rendTex first. Each call
    /// creates a new texture and destroys the one before.
    /// </summary>
    IEnumerator screenshoot()
    {
        cameraForScreenShoot.SetActive(true);

        canvas4share.SetActive(true);


        yield return new WaitForEndOfFrame();

        // Pointing the camera at rendTex makes Render draw into it rather than to the screen.
        cameraForScreenShoot.GetComponent<Camera>().targetTexture = rendTex;
        cameraForScreenShoot.GetComponent<Camera>().Render();
        Texture2D texture2D = new Texture2D(rendTex.width, rendTex.height);
        RenderTexture.active = rendTex;
        texture2D.ReadPixels(new Rect(0, 0, rendTex.width, rendTex.height), 0, 0);
        texture2D.Apply();

        if (image2share != null)
        {
            Destroy(image2share);
        }
        image2share = texture2D;

        // The camera and share canvas are hidden again, so they are only active for the capture.
        cameraForScreenShoot.SetActive(false);

        canvas4share.SetActive(false);
    }

    /// <summary>
    /// Same capture as screenshoot without the end-of-frame wait. It does not activate the camera
    /// or canvas first and leaves both deactivated, and the caller owns the returned texture.
    /// </summary>
    public Texture2D getTexture2DFromRenderTexture(RenderTexture rTex)
    {
        cameraForScreenShoot.GetComponent<Camera>().targetTexture = rTex;
        cameraForScreenShoot.GetComponent<Camera>().Render();
        Texture2D image = new Texture2D(rTex.width, rTex.height);
        RenderTexture.active = rTex;
        image.ReadPixels(new Rect(0, 0, rTex.width, rTex.height), 0, 0);
        image.Apply();

        cameraForScreenShoot.SetActive(false);

        canvas4share.SetActive(false);

        return image;
    }

    /// <summary>
    /// Flips the saved setting: going from off (1) to on (0) enables the shared music source, and
    /// the other way disables it. It relies on Music.Start having set Music.audioKey and updates
    /// only the main-menu pair of buttons.
    /// </summary>
    public void SoundButton()
    {
        if (Sounds == 1)
        {
            Sounds = 0;
            PlayerPrefs.SetInt("SoundSettings", Sounds);

            Music.audioKey.enabled = true;

            soundOffButtonMainMenu.SetActive(true);
            soundOnButtonMainMenu.SetActive(false);
        }
        else
        {
            Sounds = 1;
            PlayerPrefs.SetInt("SoundSettings", Sounds);

            Music.audioKey.enabled = false;

            soundOffButtonMainMenu.SetActive(false);
            soundOnButtonMainMenu.SetActive(true);
        }
    }

    /// <summary>
    /// Same toggle for the pause menu, updating only the pause pair of buttons.
    /// </summary>
    public void SoundButtonPause()
    {
        if (Sounds == 1)
        {
            Sounds = 0;
            PlayerPrefs.SetInt("SoundSettings", Sounds);
            soundOffButtonPause.SetActive(true);
            soundOnButtonPause.SetActive(false);


            Music.audioKey.enabled = true;
        }
        else
        {
            Sounds = 1;
            PlayerPrefs.SetInt("SoundSettings", Sounds);
            soundOffButtonPause.SetActive(false);
            soundOnButtonPause.SetActive(true);


            Music.audioKey.enabled = false;
        }
    }

    public void Invite()
    {
        UM_ShareUtility.ShareMedia("Friend Invite", "Play 100 Balls - Catch The Balls for FREE! Download now: http://onelink.to/play100balls");
        Fabric.Answers.Answers.LogInvite("Invite Button", null);
    }

    /// <summary>
    /// Toggles and saves the recording choice; the rate button is hidden in both cases.
    /// </summary>
    public void ChangeRecordStatus()
    {
        if (recordingEnabled == 0)
        {
            enableRecordingButton.SetActive(false);
            disableRecordingButton.SetActive(true);
            rateMyGame.SetActive(false);

            recordingEnabled = 1;
            PlayerPrefs.SetInt("RecordingBool", 1);

        }
        else
        {
            enableRecordingButton.SetActive(true);
            disableRecordingButton.SetActive(false);
            rateMyGame.SetActive(false);

            recordingEnabled = 0;
            PlayerPrefs.SetInt("RecordingBool", 0);
        }
    }

    public void OpenFacebookPage()
    {
        StartCoroutine(OpenFacebook());
        Fabric.Answers.Answers.LogContentView("Open FB Page", "Buttons", "buttonFB", null);
    }

    public void OpenTwitter()
    {
        StartCoroutine(OpenTwitterE());

        Fabric.Answers.Answers.LogContentView("Open Twitter Page", "Buttons", "buttonTwitter", null);
    }

    public void OnRateButtonClick()
    {
        Application.OpenURL(rateURL);
        Fabric.Answers.Answers.LogContentView("Rate", "Buttons", "buttonRate", null);
    }

    /// <summary>
    /// Any pause or resume marks the app as left, since the parameter is not checked.
    /// </summary>
    void OnApplicationPause(bool inIsPause)
    {
        mIsAppLeft = true;
    }

    /// <summary>
    /// Tries the app link first. If focus is not lost within one second, it opens the web page
    /// instead. The flag is cleared before the app link, so only a pause after it counts.
    /// </summary>
    IEnumerator OpenFacebook()
    {
        mIsAppLeft = false;
        Application.OpenURL("fb://profile/100000000000001");
        yield return new WaitForSeconds(1);
        if (mIsAppLeft)
        {
            mIsAppLeft = false;
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/CyneViaGames");
        }
    }

    /// <summary>
    /// Same app-link-then-web fallback as OpenFacebook, for the Twitter profile.
    /// </summary>
    IEnumerator OpenTwitterE()
    {
        mIsAppLeft = false;
        Application.OpenURL("twitter://user?screen_name=cyneviagames");
        yield return new WaitForSeconds(1);
        if (mIsAppLeft)
        {
            mIsAppLeft = false;
        }
        else
        {
            Application.OpenURL("http://www.twitter.com/cyneviagames");
        }
    }
}

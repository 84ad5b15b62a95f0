using UnityEngine;

/// <summary>
/// Counts game overs in "GameOvers" and, at the askAt-th, asks once whether to rate the game.
/// </summary>
public class AppLaunchScript : MonoBehaviour
{
    const int askAt = 3;

    public static void CheckForRateMyApp()
    {
        int gameOvers = PlayerPrefs.GetInt("GameOvers") + 1;
        PlayerPrefs.SetInt("GameOvers", gameOvers);

        if (gameOvers == askAt)
        {
            MobileNativeDialog dialog = new MobileNativeDialog("Enjoying the game?", "Would you like to rate it?", "Yes", "No");
            dialog.OnComplete += OnDialogClose;
        }
    }

    static void OnDialogClose(MNDialogResult result)
    {
        if (result == MNDialogResult.YES)
        {
            Application.OpenURL(MainMenuScript.rateURL);
        }
    }
}

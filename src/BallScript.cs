using UnityEngine;

public class BallScript : MonoBehaviour
{
    /// <summary>
    /// The ball's sound is on only while "SoundSettings" is 0, as Music does.
    /// </summary>
    public void CheckForSound()
    {
        GetComponent<AudioSource>().enabled = PlayerPrefs.GetInt("SoundSettings") == 0;
    }
}

/*
 * Exposes this object's AudioSource through the static audioKey so the menus can toggle music, and
 * enables it when SoundSettings is 0.
 */
using UnityEngine;

public class Music : MonoBehaviour
{

    public AudioClip[] otherClip;
    public static AudioSource audioKey;
    private int number;
    private int sounds;

    void Start()
    {
        audioKey            		= GetComponent<AudioSource>();
        sounds                  	= PlayerPrefs.GetInt("SoundSettings");

        if (sounds == 0)
        {
            audioKey.enabled        = true;
        }
    }

    void Update()
    {


    }
}

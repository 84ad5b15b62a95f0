using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades the screen out, then loads scene n (1: single mode with its main menu, 2: battle mode).
/// The fade runs on unscaled time, so it also ends from the pause menu, where timeScale is 0, and
/// the loaded scene runs at normal speed.
/// </summary>
public class Fader : MonoBehaviour
{
    public Image fadeImage;
    public float fadeTime = 0.5f;
    private int sceneToLoad = -1;

    void Start()
    {
        fadeImage.color = Color.clear;
    }

    public void Fade(int n)
    {
        sceneToLoad = n;
        fadeImage.gameObject.SetActive(true);
    }

    void Update()
    {
        if (sceneToLoad >= 0)
        {
            Color color = fadeImage.color;
            color.a = color.a + Time.unscaledDeltaTime / fadeTime;
            fadeImage.color = color;
            if (color.a >= 1)
            {
                Time.timeScale = 1;
                SceneManager.LoadScene(sceneToLoad);
                sceneToLoad = -1;
            }
        }
    }
}

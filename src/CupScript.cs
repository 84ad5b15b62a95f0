using UnityEngine;

/// <summary>
/// Single mode's cup, the one-player twin of CupScriptMultiplayer. It slides left, recolours each
/// ball that enters its trigger to its level colour and scores the ball by that colour.
/// </summary>
public class CupScript : MonoBehaviour {
	public float speed;
	public int multiplier;
	public int level;

	/// <summary>
	/// The level colours 0 to 14, as in CupScriptMultiplayer. A ball scores (index of its colour
	/// + 1) * multiplier.
	/// </summary>
	static readonly Color32[] colors = {
		new Color32 (255, 255, 0, 255), new Color32 (154, 216, 36, 255), new Color32 (238, 119, 11, 255),
		new Color32 (0, 178, 255, 255), new Color32 (223, 66, 149, 255), new Color32 (0, 160, 0, 255),
		new Color32 (32, 181, 188, 255), new Color32 (248, 177, 239, 255), new Color32 (33, 221, 135, 255),
		new Color32 (255, 186, 0, 255), new Color32 (39, 117, 253, 255), new Color32 (147, 47, 255, 255),
		new Color32 (221, 67, 52, 255), new Color32 (255, 255, 255, 255), new Color32 (255, 215, 0, 255)
	};
	GameController gameController;
	int sounds;
	bool onlyOnce;
	Color32 color;

	void Start()
	{
		gameController = GetComponentInParent<GameController>();
		multiplier = gameController.scoreMultiplier;
		sounds = PlayerPrefs.GetInt ("SoundSettings");
		color = colors[level];
		ChangeSpeed (gameController.speed);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Ball")
		{
			if (!onlyOnce && sounds == 0)
			{
				onlyOnce = true;
				GetComponent<AudioSource>().Play();
			}

			// Retagged so that this cup or a later one can't score the ball twice.
			other.tag = "BallPassed";

			// A level 0 cup leaves the ball's colour as it is.
			SpriteRenderer ball = other.GetComponent<SpriteRenderer> ();
			if (level != 0)
				ball.color = color;

			for (int i = 0; i < colors.Length; i++)
			{
				if (ball.color == colors[i])
				{
					gameController.score += (i + 1) * multiplier;
					gameController.ballCounter++;
					gameController.ballCounterForLevel++;
					gameController.AddScore();
					break;
				}
			}
		}

		if (other.tag == "Destroy")
		{
			Destroy(gameObject);
		}
	}

	void ChangeSpeed(float tempSpeed)
	{
		speed = tempSpeed;
		GetComponent<Rigidbody2D> ().velocity = Vector2.left * speed;
	}

	void ChangeMultiplier(int multiplier1)
	{
		multiplier = multiplier1;
	}
}

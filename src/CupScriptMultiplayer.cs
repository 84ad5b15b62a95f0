/*
 * Drives one moving cup in a two-player offline match. The cup slides sideways at the controller's
 * speed, catches balls tagged for either player, and turns each catch into points on the shared
 * game controller. Start reads the speed, the multiplier and the sound setting from the parent
 * controller, and picks the cup's tint from its level. OnTriggerEnter2D retags each ball so it
 * counts once, paints it with that tint, and scores it by matching its colour against fifteen
 * fixed tints. A floating TextMesh shows this cup's running total; TempPointFade and Update hold
 * that text, then fade it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// player2 only decides which way the cup travels. Any cup scores balls tagged for either player.
/// </summary>
public class CupScriptMultiplayer : MonoBehaviour {
	/// <summary>
	/// Signed horizontal speed. Because velocity is Vector2.left * speed, a positive value moves
	/// the cup left and a negative one moves it right.
	/// </summary>
	public float speed;
	/// <summary>
	/// Points per tier step, copied from the controller in Start. A ball of tier n (0 to 14) earns
	/// (n + 1) * multiplier.
	/// </summary>
	public int multiplier;
	/// <summary>
	/// Index from 0 to 14 that selects this cup's tint in Start. At 0, caught balls keep their own
	/// colour; any other value repaints them, so the cup's level sets the payout.
	/// </summary>
	public int level;

	/// <summary>
	/// Running total of everything this cup has scored. It is never reset, so the popup shows the
	/// sum of all catches rather than the last one.
	/// </summary>
	int tempScore = 0;
	public GameObject cupText;
	GameControllerOfflineMultiplayer gameController;
	float aplhacolor;
	bool startfade;
	/// <summary>
	/// Generation counter for TempPointFade: each start raises it, and only the newest hold may
	/// switch fading on.
	/// </summary>
	int fadeCount;
	int sounds;
	/// <summary>
	/// Set on the first catch that plays a sound, so the catch sound plays at most once per cup.
	/// </summary>
	bool onlyOnce;
	/// <summary>
	/// Tint chosen from level in Start. It keeps its default value when level is outside 0 to 14.
	/// </summary>
	Color32 color;
	/// <summary>
	/// Popup colour as authored in the scene. Each catch restores it, so a faded or half-faded
	/// popup becomes fully visible again.
	/// </summary>
	Color32 tempcol;

	public TextMesh pointMesh;
	/// <summary>
	/// True for cups in the upper half. It flips the sign of every speed applied to this cup.
	/// </summary>
	private bool player2 = false;

	public void Start()
	{
		// The controller must sit on this object or on an ancestor; every later access assumes it
		// was found.
		gameController = GetComponentInParent<GameControllerOfflineMultiplayer>();
		// If scoreMultiplier holds a fraction, the (int) cast truncates it, for example 2.9
		// becomes 2.
		multiplier = (int)gameController.scoreMultiplier;
		// GetInt returns 0 when the key is absent, so sound is on unless "SoundSettings" was saved
		// as non-zero.
		sounds = PlayerPrefs.GetInt ("SoundSettings");
		// Snapshot is taken before the text is cleared, so later catches can restore the authored
		// colour after a fade.
		tempcol = pointMesh.color;
		pointMesh.text = string.Empty;

		// Example: a cup spawned at y = 3 becomes player 2, while one at exactly y = 2 stays
		// player 1.
		if (transform.position.y > 2) {
			player2 = true;
		}


		if (!player2) {
			speed = gameController.speed;
		}else
		speed = gameController.speed * -1;
		// With controller speed 4, a player 1 cup gets velocity (-4, 0) and a player 2 cup gets
		// (4, 0). A Rigidbody2D must be on this object.
		GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;

		// Each case's tint must match exactly one colour tested in OnTriggerEnter2D, where case n
		// pays (n + 1) times the multiplier. Changing a value here without changing it there stops
		// that tier from scoring.
		switch (level) 
		{
		case 0:
			color = new Color32 ((byte)255, (byte)255, (byte)0, (byte)255);break;
		case 1:
			color = new Color32 ((byte)154, (byte)216, (byte)36, (byte)255);break;
		case 2:
			color = new Color32 ((byte)238, (byte)119, (byte)11, (byte)255);break;
		case 3:
			color = new Color32 ((byte)0, (byte)178, (byte)255, (byte)255);break;
		case 4:
			color = new Color32 ((byte)223, (byte)66, (byte)149, (byte)255);break;
		case 5:
			color = new Color32 ((byte)0, (byte)160, (byte)0, (byte)255);break;
		case 6:
			color = new Color32 ((byte)32, (byte)181, (byte)188, (byte)255);break;
		case 7:
			color = new Color32 ((byte)248, (byte)177, (byte)239, (byte)255);break;
		case 8:
			color = new Color32 ((byte)33, (byte)221, (byte)135, (byte)255);break;
		case 9:
			color = new Color32 ((byte)255, (byte)186, (byte)0, (byte)255);break;
		case 10:
			color = new Color32 ((byte)39, (byte)117, (byte)253, (byte)255);break;
		case 11:
			color = new Color32 ((byte)147, (byte)47, (byte)255, (byte)255);break;
		case 12:
			color = new Color32 ((byte)221, (byte)67, (byte)52, (byte)255);break;
		case 13:
			color = new Color32 ((byte)255, (byte)255, (byte)255, (byte)255);break;
		case 14:
			color = new Color32 ((byte)255, (byte)215, (byte)0, (byte)255);break;

		}
	}
	/// <summary>
	/// Update only animates the popup colour; movement comes from the Rigidbody2D velocity set in
	/// Start and ChangeSpeed.
	/// </summary>
	private void Update()
	{
		// Each frame moves the colour 3 * deltaTime of the remaining way to clear, which gives an
		// easing fade of about 5% per frame at 60 fps. Fading continues until a catch restores the
		// colour and a new hold clears startfade.
		if (startfade)
			pointMesh.color = Color.Lerp (pointMesh.color, Color.clear, 3 * Time.deltaTime);
	}

	/// <summary>
	/// Both player branches run the same sequence: play the sound, retag, repaint, score by colour,
	/// refresh the popup. An object tagged neither way only reaches the Destroy check at the end.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		// Player 1
		if (other.tag == "BallPlayer1") 
		{
			// sounds is 0 when sound is enabled. An AudioSource must exist on this object.
			if (!onlyOnce && sounds == 0)
			{
				onlyOnce = true;
				GetComponent<AudioSource>().Play();
			}

			// Retagging comes first, so this ball no longer matches either branch. A second
			// trigger contact, with this cup or another one, cannot score it again.
			other.tag = "BallPassedPlayer1";

			// At level 0 the ball is left as it is, so its existing colour decides the tier;
			// otherwise it takes this cup's tint.
			if (other.GetComponent<SpriteRenderer> ().color != color && level != 0)
				other.GetComponent<SpriteRenderer> ().color = color;

			// The chain tests each tint in turn, and this first one pays 1 * multiplier. A ball
			// whose colour matches none of them scores nothing and leaves both counters unchanged.
			if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)255, (byte)255, (byte)0, (byte)255))
			{

				// The score field is raised before AddScorePlayer1 is called, so that call sees
				// the new total. Both ball counters rise by one per scored ball, whatever the
				// tier.
				gameController.scorePlayer1 += multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				// Example: with multiplier 2, a tier 0 catch and then a tier 3 catch give
				// tempScore 2 and then 10, shown as 2+ and then 10+.
				tempScore += multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				// Restarting the hold on every catch keeps the popup fully visible for one second
				// after the latest catch.
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 1
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)154, (byte)216, (byte)36, (byte)255))	
			{
				gameController.scorePlayer1 += 2 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 2*multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 2
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)238, (byte)119, (byte)11, (byte)255))	
			{
				gameController.scorePlayer1 += 3 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 3 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 3
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)0, (byte)178, (byte)255, (byte)255))	
			{
				gameController.scorePlayer1 += 4 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 4 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 4
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)223, (byte)66, (byte)149, (byte)255))	
			{
				gameController.scorePlayer1 += 5 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 5 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 5
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)0, (byte)160, (byte)0, (byte)255))	
			{
				gameController.scorePlayer1 += 6 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 6 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 6
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)32, (byte)181, (byte)188, (byte)255))	
			{
				gameController.scorePlayer1 += 7 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 7 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 7
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)248, (byte)177, (byte)239, (byte)255))
			{
				gameController.scorePlayer1 += 8 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 8 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 8
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)33, (byte)221, (byte)135, (byte)255))	
			{
				gameController.scorePlayer1 += 9 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 9 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 9
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)255, (byte)186, (byte)0, (byte)255))	
			{
				gameController.scorePlayer1 += 10 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 10 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 10
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)39, (byte)117, (byte)253, (byte)255))	
			{
				gameController.scorePlayer1 += 11 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 11 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 11
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)147, (byte)47, (byte)255, (byte)255))	
			{
				gameController.scorePlayer1 += 12 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 12 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			} 
				// Level 12
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)221, (byte)67, (byte)52, (byte)255))	
			{
				gameController.scorePlayer1 += 13 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 13 *multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 13
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)255, (byte)255, (byte)255, (byte)255))	
			{
				gameController.scorePlayer1 += 14 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1();
				tempScore += 14 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
			// Level 14
			else if (other.GetComponent<SpriteRenderer> ().color == new Color32 ((byte)255, (byte)215, (byte)0, (byte)255)) {
				// Tier 14 pays the most, 15 * multiplier; with multiplier 3 that is 45 points.
				gameController.scorePlayer1 += 15 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer1 ();
				tempScore += 15 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine (TempPointFade ());
				StartCoroutine (TempPointFade ());
			}
		}
		// Player 2
		else if(other.tag == "BallPlayer2")
		{
			// Mirrors the player 1 branch, except that points go to scorePlayer2 through
			// AddScorePlayer2. The sound flag is shared, so a cup sounds once in total across both
			// players.
			if (!onlyOnce && sounds == 0)
			{
				onlyOnce = true;
				GetComponent<AudioSource>().Play();
			}

			// As for player 1, the new tag stops this ball from matching here again.
			other.tag = "BallPassedPlayer2";

			if (other.GetComponent<SpriteRenderer> ().color != color && level != 0)
				other.GetComponent<SpriteRenderer> ().color = color;

			if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)255, (byte)255, (byte)0, (byte)255))
			{
				gameController.scorePlayer2 += multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 1
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)154, (byte)216, (byte)36, (byte)255))		
			{
				gameController.scorePlayer2 += 2 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 2 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 2
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)238, (byte)119, (byte)11, (byte)255))	
			{
				gameController.scorePlayer2 += 3 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 3 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 3
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)0, (byte)178, (byte)255, (byte)255))	
			{
				gameController.scorePlayer2 += 4 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 4 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 4
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)223, (byte)66, (byte)149, (byte)255))	
			{
				gameController.scorePlayer2 += 5 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 5 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 5
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)0, (byte)160, (byte)0, (byte)255))	
			{
				gameController.scorePlayer2 += 6 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 6 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 6
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)32, (byte)181, (byte)188, (byte)255))	
			{
				gameController.scorePlayer2 += 7 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 7 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 7
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)248, (byte)177, (byte)239, (byte)255))
			{
				gameController.scorePlayer2 += 8 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 8 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 8
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)33, (byte)221, (byte)135, (byte)255))	
			{
				gameController.scorePlayer2 += 9 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 9 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 9
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)255, (byte)186, (byte)0, (byte)255))	
			{
				gameController.scorePlayer2 += 10 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 10 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 10
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)39, (byte)117, (byte)253, (byte)255))	
			{
				gameController.scorePlayer2 += 11 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 11 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 11
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)147, (byte)47, (byte)255, (byte)255))	
			{
				gameController.scorePlayer2 += 12 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 12 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 12
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)221, (byte)67, (byte)52, (byte)255))	
			{
				gameController.scorePlayer2 += 13 * multiplier;
				gameController.ballCounter++;
				gameController.ballCounterForLevel++;
				gameController.AddScorePlayer2();
				tempScore += 13 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
				// Level 13
			else if (other.GetComponent<SpriteRenderer>().color == new Color32((byte)255, (byte)255, (byte)255, (byte)255))	
			{
				gameController.scorePlayer2 += 14 *multiplier;
				gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
				gameController.AddScorePlayer2();
				tempScore += 14 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine(TempPointFade());
				StartCoroutine(TempPointFade());
			}
			// Level 14
			else if (other.GetComponent<SpriteRenderer> ().color == new Color32 ((byte)255, (byte)215, (byte)0, (byte)255)) {
				gameController.scorePlayer2 += 15 *multiplier;
				gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
				gameController.AddScorePlayer2 ();
				tempScore += 15 * multiplier;
				pointMesh.text = tempScore + "+";
				pointMesh.color = tempcol;
				StopCoroutine (TempPointFade ());
				StartCoroutine (TempPointFade ());
			}

		}

		// This check runs after the ball branches, and a ball retagged there can never match it.
		// Only an object that already carries the Destroy tag removes the cup.
		if (other.tag == "Destroy")
		{
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Holds the popup at full colour for one second, then lets Update fade it. StopCoroutine is
	/// handed a new enumerator and stops nothing, so a hold that a later catch restarted leaves
	/// the fade to that catch's hold.
	/// </summary>
	IEnumerator TempPointFade()
	{
		// Capturing the count before the wait lets the check after it tell whether a newer hold
		// started in the meantime.
		int fade = ++fadeCount;
		startfade = false;
		yield return new WaitForSeconds(1);
		if (fade == fadeCount)
			startfade = true;
	}
	/// <summary>
	/// Takes an unsigned speed and reapplies this cup's direction. For example, 5 gives velocity
	/// (-5, 0) for player 1 and (5, 0) for player 2, and the change takes effect at once.
	/// </summary>
	void ChangeSpeed(float tempSpeed)
	{
		if (!player2) {
			speed = tempSpeed;
		} else
			speed = tempSpeed * -1;
		
		GetComponent<Rigidbody2D> ().velocity = Vector2.left * speed;
	}
	/// <summary>
	/// Affects only later catches; points already added and tempScore keep their old values.
	/// </summary>
	void ChangeMultiplier(int multiplier1)
	{
		multiplier = multiplier1;
	}
}

/*
 * Runs a round. A tap (OnClick) launches the bird, and the first tap after a reset also starts two
 * obstacles and increments the GamesPlayed count. Other scripts signal through static flags that
 * Update polls each frame. isGameOver leads to the death sound, the end-of-game ad, a high-score
 * save and the game-over panel; isReplaying leads to ResetLevel. Each flag is cleared once
 * handled, so its action runs once.
 */
using UnityEngine;

public class Gameplay : MonoBehaviour {


	public GameObject GameOverPanel;
	public GameObject Bird;
	public BoxCollider2D bgCollider;

	public static bool isGameOver;
	public static bool isReplaying;

	public UILabel scoreLabel;
	public GameObject[] obstacles;
	public SoundManager soundManager;
	
	public float verticalSpeed = 10f;
	public float horizontalSpeed = 5f;
	public static float birdDirection = 0;

	public bool isFirstTime = true;

	void OnEnable () {
		isFirstTime = true;
		birdDirection = -1f;
		ResetLevel ();
	}

	void Start () {
		birdDirection= -1f;
		isGameOver = false;
	}

	// Update is called once per frame
	void Update () {
		
		if (isGameOver) {
			bgCollider.enabled = false;
			isGameOver = false;
			soundManager.playBirdDieEffect ();
			EndGame();
		}

		if (isReplaying) {
			ResetLevel ();
			isReplaying = false;
		}
	}

	void EndGame(){
		AdManager.PlayAdcolonyVideoAd ();
		int highScore = PlayerPrefs.GetInt ("HighScore", 0);
		
		// The high score is compared against the label text, not Gameover.score, so this label
		// must hold an integer string when the game ends.
		if (System.Int32.Parse(scoreLabel.text) > highScore) {
			PlayerPrefs.SetInt("HighScore",System.Int32.Parse(scoreLabel.text));
		}
		GameOverPanel.SetActive (true);
	}

	void ResetLevel(){
		for(int i=0;i<obstacles.Length;i++){
			obstacles[i].transform.localPosition = obstacles[i].GetComponent<TweenPosition>().from;
			obstacles[i].GetComponent<TweenPosition>().PlayReverse();
		}
		Bird.SetActive (true);
		// Keeping the bird kinematic, with its position and rotation tweens on, holds it in its
		// idle animation until the first tap turns physics back on.
		Bird.rigidbody2D.isKinematic = true;
		Bird.rigidbody2D.fixedAngle = true;
		Bird.transform.localPosition = Bird.GetComponent<TweenPosition> ().from;
		bgCollider.enabled = true;
		Bird.GetComponent<TweenPosition> ().enabled = true;
		Bird.GetComponent<TweenRotation>().enabled = true;
		Bird.GetComponent<UITexture> ().flip = UITexture.Flip.Nothing;
		scoreLabel.text = "0";
		isFirstTime = true;
		birdDirection= -1f;
		Gameover.score=0;
	}

	public void OnClick(){
		Debug.Log ("OnClick");
				
		if (isFirstTime) {
			obstacles[0].GetComponent<TweenPosition>().PlayForward();
			obstacles[5].GetComponent<TweenPosition>().PlayForward();
			PlayerPrefs.SetInt("GamesPlayed",PlayerPrefs.GetInt("GamesPlayed",0)+1);
			isFirstTime = false;
		}
		else{
			Bird.GetComponent<UITexture> ().mainTexture = Resources.Load ("Bird2") as Texture;
			Invoke ("ResetBirdAnimation", 0.3f);
		}
		soundManager.playBirdFlyEffect ();
		Bird.rigidbody2D.isKinematic = false;
		Bird.GetComponent<TweenPosition> ().enabled = false;
		Bird.GetComponent<TweenRotation>().enabled = false;
		// Clearing velocity gives every tap the same jump. With horizontalSpeed 5 and direction
		// -1, the impulse is always (-5, 10), whatever the earlier motion.
		Bird.rigidbody2D.velocity = Vector2.zero;
		Bird.rigidbody2D.AddForce (new Vector2 (horizontalSpeed*birdDirection,verticalSpeed),ForceMode2D.Impulse);
	}

	void ResetBirdAnimation(){
		Bird.GetComponent<UITexture> ().mainTexture = Resources.Load ("Bird1") as Texture;
	}
}

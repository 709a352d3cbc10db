/*
 * Shows the game-over panel. Each time it is enabled, it displays the stored games-played count
 * and high score from PlayerPrefs, plus the static run score that BirdCollision increments and
 * Gameplay.ResetLevel zeroes. Replay and Home hide this panel, set Gameplay.isReplaying so
 * Gameplay resets the level on its next Update, and request a Chartboost interstitial.
 */
using UnityEngine;

public class Gameover : MonoBehaviour {


	public GameObject gamePlayPanel;
	public GameObject mainMenuPanel;
	public UITexture buttonSound;

	public UILabel gamesPlayedLabel;
	public UILabel highScoreLabel;
	public static int score = 0;

	public UILabel scoreLabel;

	public SoundManager soundManager;

	void OnEnable() {
		gamesPlayedLabel.text = PlayerPrefs.GetInt("GamesPlayed",0).ToString();
		highScoreLabel.text = PlayerPrefs.GetInt("HighScore",0).ToString();
		scoreLabel.text = score.ToString ();
	}

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnReplayButtonClicked(){
		soundManager.playButtonClick ();
		gamePlayPanel.SetActive (true);
		this.transform.gameObject.SetActive (false);
		Gameplay.isReplaying = true;
		AdManager.showCBInterstitial ();
	}

	public void OnHomeButtonClicked(){
		soundManager.playButtonClick ();
		mainMenuPanel.SetActive (true);
		gamePlayPanel.SetActive (false);
		this.transform.gameObject.SetActive(false);
		Gameplay.isReplaying = true;
		AdManager.showCBInterstitial ();
	}

	public void OnSoundButtonClicked(){
		// Sound is a global on/off toggle on AudioListener.volume. The click plays before muting,
		// so it is still heard.
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1;
			buttonSound.mainTexture = Resources.Load ("Textures/ButtonSoundOn") as Texture;
		}
		else{		
			buttonSound.mainTexture = Resources.Load ("Textures/ButtonSoundOff") as Texture;	
			soundManager.playButtonClick ();
			AudioListener.volume = 0;
		}
	}
}

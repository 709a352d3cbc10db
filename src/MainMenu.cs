/*
 * Main menu panel. Whenever it is enabled, it refreshes the games-played and high-score labels
 * from PlayerPrefs. Play swaps to the gameplay panel, the other buttons open Chartboost more-apps
 * or the store page, and Escape quits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject gamePlayPanel;

	public UILabel gamesPlayedLabel;
	public UILabel highScoreLabel;

	public SoundManager soundManager;

	// Use this for initialization
	void Start () {
	}
		
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();		
		}
	}

	void OnEnable() {
		gamesPlayedLabel.text = PlayerPrefs.GetInt("GamesPlayed",0).ToString();
		highScoreLabel.text = PlayerPrefs.GetInt("HighScore",0).ToString();
	}

	public void PlayButonClicked(){
		Debug.Log ("PlayButonClicked");
		soundManager.playButtonClick ();
		gamePlayPanel.SetActive (true);
		this.transform.gameObject.SetActive (false);
	}

	public void MorefunButonClicked(){
		Debug.Log ("MorefunButonClicked");
		soundManager.playButtonClick ();
		AdManager.showMoreApps ();
	}

	public void FeedbackButonClicked(){
		Debug.Log ("FeedbackButonClicked");
		soundManager.playButtonClick ();
		Application.OpenURL ("market://details?id=com.dordavan.spikeybird");

	}

	/// <summary>
	/// Same mute toggle as the game-over panel, but it loads differently named textures and
	/// receives the button as a parameter.
	/// </summary>
	public void OnSoundButtonClicked(UITexture buttonSound){
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1;
			buttonSound.mainTexture = Resources.Load ("SoundOnButton") as Texture;
		}
		else{		
			buttonSound.mainTexture = Resources.Load ("SoundOffButton") as Texture;	
			soundManager.playButtonClick ();
			AudioListener.volume = 0;
		}
	}
}

using UnityEngine;

/// <summary>
/// PlayOneShot lets clips overlap rather than cut each other off. It needs an AudioSource on this
/// object.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip buttonClick;
	public AudioClip birdFly;
	public AudioClip dyingEffect;

	
	// Use this for initialization
	void Start () {
				
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playButtonClick(){
		audio.PlayOneShot (buttonClick);
	}

	public void playBirdFlyEffect(){
		audio.PlayOneShot (birdFly);
	}

	public void playBirdDieEffect(){
		audio.PlayOneShot (dyingEffect);
	}
}

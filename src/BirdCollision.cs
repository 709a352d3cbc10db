/*
 * Handles the bird's collisions in a wall-to-wall bounce game. Touching the wall named "Left" or
 * "Right" reverses the shared Gameplay.birdDirection and pushes the bird back the other way. It
 * also adds a point to Gameover.score, recolors the background and swaps which side's obstacles
 * are extended. Touching any obstacle ends the run: it disables bgCollider, lets the bird spin and
 * sets Gameplay.isGameOver, which Gameplay.Update handles on its next frame.
 */
using UnityEngine;

public class BirdCollision : MonoBehaviour {

	public float horizontalSpeed = 5f;
	public GameObject[] leftObstacles;
	public GameObject[] rightObstacles;
	public Color[] bgColors;
	public BoxCollider2D bgCollider;
	public UILabel scoreLabel;

	// Use this for initialization
	void Start () {
				
	}

	void OnCollisionEnter2D(Collision2D other){
		// GameOver disables bgCollider until the level resets: a dead bird's hits don't count.
		if (!bgCollider.enabled) {
			return;
		}
		if (other.gameObject.name == "Left") {
			
			Debug.Log("OnCollisionEnter2D");
			// The direction is flipped first so the impulse below points away from the wall just
			// hit. For example, -1 becomes 1 after touching Left, giving a rightward push of
			// horizontalSpeed.
			Gameplay.birdDirection *= -1;

			rigidbody2D.AddForce(new Vector2(horizontalSpeed*Gameplay.birdDirection,0),ForceMode2D.Impulse);
			gameObject.GetComponent<UITexture> ().flip = UITexture.Flip.Horizontally;
			
            Gameover.score += 1;
            scoreLabel.text = Gameover.score.ToString();
			bgCollider.gameObject.GetComponent<UITexture>().color = bgColors[Random.Range(0,bgColors.Length)];
			showRightObstacles();
		}
		else if(other.gameObject.name == "Right"){
			
			Debug.Log("OnCollisionEnter2D");
			gameObject.GetComponent<UITexture> ().flip = UITexture.Flip.Nothing;
			Gameplay.birdDirection *= -1;
			rigidbody2D.AddForce(new Vector2(horizontalSpeed*Gameplay.birdDirection,0),ForceMode2D.Impulse);
			
			bgCollider.gameObject.GetComponent<UITexture>().color = bgColors[Random.Range(0,bgColors.Length)];
			showLeftObstacles();
			Gameover.score += 1;
			scoreLabel.text = Gameover.score.ToString();
		}

		else if(isGameOver(other.gameObject.name)){
			GameOver();
		}
	}

	void showLeftObstacles(){

		// Retracts every obstacle on the side the bird is leaving, then extends new ones on the
		// side it is now heading toward.
		for (int i = 0; i < rightObstacles.Length; i++) {
			rightObstacles[i].GetComponent<TweenPosition>().PlayReverse();
		}

		// The integer Random.Range excludes its upper bound, so 1 to 3 picks are made. The same
		// obstacle can be picked more than once, so fewer distinct obstacles may appear.
		int count = Random.Range (1, 4);
		
		for (int i = 0; i < count; i++) {

			leftObstacles[Random.Range(0,leftObstacles.Length)].GetComponent<TweenPosition>().PlayForward();
		}
	}

	void showRightObstacles(){

		int count = Random.Range (1, 4);

		for (int i = 0; i < count; i++) {
			
			rightObstacles[Random.Range(0,rightObstacles.Length)].GetComponent<TweenPosition>().PlayForward();
		}

		for (int i = 0; i < leftObstacles.Length; i++) {
			leftObstacles[i].GetComponent<TweenPosition>().PlayReverse();
		}
	}

	bool isGameOver(string other){
		
		for (int i = 0; i < leftObstacles.Length; i++) {
			if(leftObstacles[i].name == other || rightObstacles[i].name == other){
				return true;
			}
		}
		if(other == "ObstacleBottom" || other == "ObstacleTop"){
			return true;
		}
		return false;
	}

	void GameOver(){
		bgCollider.enabled = false;
		// Unlocking rotation, together with the fixed push below, makes the dead bird tumble away.
		rigidbody2D.fixedAngle = false;
		addRandomForce (rigidbody2D);
		Gameplay.isGameOver = true;
	}

	void addRandomForce(Rigidbody2D body){
		// Without a mode, AddForce uses ForceMode2D.Force, so (3000, 2300) is applied as a force
		// over the physics step, not as an impulse.
		body.AddForce (new Vector2(3000,2300));
	}
}

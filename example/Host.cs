// Example host: does the engine's part for the scripts in src/. It builds the scene in code, wired
// as the inspector would, then turns commands typed on standard input into clicks, taps,
// collisions and frames, and prints a line for each open panel after each.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the panels, bird and widgets that Run routes commands to and that Frame reads back for its
/// printout; the constructor builds all of them once.
/// </summary>
public class Host {
	GameObject menu, gameplay, bird, over;
	GameObject[] spikes;
	MainMenu mainMenu;
	Gameover gameover;
	UITexture menuSound, background, birdTexture;
	BoxCollider2D bgCollider;
	UILabel scoreLabel;

	public static void Main() {
		new Host().Run(Console.In);
	}

	public Host() {
		// Clears objects, pending Invoke calls and key state left by an earlier Host, so a second
		// Host in the same process finds only its own objects through GameObject.Find.
		MonoBehaviour.NewScene();
		GameObject soundObject = new GameObject("SoundManager");
		// Any component on this object, SoundManager included, reaches this source through its
		// audio property.
		soundObject.AddComponent<AudioSource>();
		SoundManager soundManager = soundObject.AddComponent<SoundManager>();
		// These clip names are what AudioSource.PlayOneShot prints, as in "sound ButtonClick".
		soundManager.buttonClick = new AudioClip { name = "ButtonClick" };
		soundManager.birdFly = new AudioClip { name = "BirdFly" };
		soundManager.dyingEffect = new AudioClip { name = "BirdDie" };
		new GameObject("AdManager").AddComponent<AdManager>();

		menu = new GameObject("MainMenu");
		gameplay = new GameObject("Gameplay");
		over = new GameObject("Gameover");
		mainMenu = menu.AddComponent<MainMenu>();
		mainMenu.gamePlayPanel = gameplay;
		mainMenu.gamesPlayedLabel = Label("GamesPlayed");
		mainMenu.highScoreLabel = Label("HighScore");
		mainMenu.soundManager = soundManager;
		menuSound = Image(new GameObject("SoundButton"), "SoundOnButton");

		Gameplay game = gameplay.AddComponent<Gameplay>();
		bgCollider = gameplay.AddComponent<BoxCollider2D>();
		background = gameplay.AddComponent<UITexture>();
		bird = new GameObject("Bird");
		birdTexture = Image(bird, "Bird1");
		bird.AddComponent<Rigidbody2D>();
		bird.AddComponent<TweenPosition>();
		bird.AddComponent<TweenRotation>();
		GameObject[] left = Spikes("Left"), right = Spikes("Right");
		spikes = left.Concat(right).ToArray();
		// These objects have no components of their own and exist only so that "hit Left" and the
		// like find something through GameObject.Find.
		foreach (string name in new[] { "Left", "Right", "ObstacleTop", "ObstacleBottom" }) {
			new GameObject(name);
		}
		scoreLabel = Label("Score");
		game.GameOverPanel = over;
		game.Bird = bird;
		game.bgCollider = bgCollider;
		game.scoreLabel = scoreLabel;
		game.obstacles = spikes;
		game.soundManager = soundManager;
		BirdCollision collision = bird.AddComponent<BirdCollision>();
		collision.leftObstacles = left;
		collision.rightObstacles = right;
		collision.bgColors = new[] { new Color(1, 0.8f, 0.8f), new Color(0.8f, 1, 0.8f), new Color(0.8f, 0.8f, 1) };
		collision.bgCollider = bgCollider;
		collision.scoreLabel = scoreLabel;

		gameover = over.AddComponent<Gameover>();
		gameover.gamePlayPanel = gameplay;
		gameover.mainMenuPanel = menu;
		gameover.buttonSound = Image(new GameObject("ButtonSound"), "Textures/ButtonSoundOn");
		gameover.gamesPlayedLabel = Label("OverGamesPlayed");
		gameover.highScoreLabel = Label("OverHighScore");
		gameover.scoreLabel = Label("OverScore");
		gameover.soundManager = soundManager;

		// The scene loads with the menu open: OnEnable on the active panel, the others closed.
		gameplay.SetActive(false);
		over.SetActive(false);
		// SetActive sends OnEnable only when an object goes from inactive to active, and the menu
		// was never inactive, so the message is sent by hand.
		menu.SendMessage("OnEnable");
	}

	static UILabel Label(string name) {
		return new GameObject(name).AddComponent<UILabel>();
	}

	/// <summary>
	/// mainTexture is null when Resources has no matching file, and Frame then prints an empty
	/// name.
	/// </summary>
	static UITexture Image(GameObject owner, string path) {
		UITexture texture = owner.AddComponent<UITexture>();
		texture.mainTexture = Resources.Load(path) as Texture;
		return texture;
	}

	// Five spikes a side, hidden at their tween's start until they are played forward.
	static GameObject[] Spikes(string side) {
		return Enumerable.Range(1, 5).Select(i => {
			GameObject spike = new GameObject(side + "Spike" + i);
			// Each spike gets its own end point (i, 1, 0), while localPosition starts at (0, 0,
			// 0); Frame counts a spike as out when the two are equal, as they are after
			// PlayForward.
			spike.AddComponent<TweenPosition>().to = new Vector3(i, 1, 0);
			return spike;
		}).ToArray();
	}

	/// <summary>
	/// Prints the opening state, then runs each input line's command and one frame; it stops at the
	/// end of input or once Application.Quit has run.
	/// </summary>
	public void Run(TextReader input) {
		Frame();
		string line;
		while (!Application.quit && (line = input.ReadLine()) != null) {
			// "hit RightSpike3" gives the command "hit" and the argument "RightSpike3"; an empty
			// or unknown command still runs a frame.
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0]) {
			case "play": Click(menu, "PlayButonClicked"); break;
			case "more": Click(menu, "MorefunButonClicked"); break;
			case "feedback": Click(menu, "FeedbackButonClicked"); break;
			case "replay": Click(over, "OnReplayButtonClicked"); break;
			case "home": Click(over, "OnHomeButtonClicked"); break;
			case "sound":
				if (menu.activeSelf) {
					menu.SendMessage("OnSoundButtonClicked", menuSound);
				}
				Click(over, "OnSoundButtonClicked");
				break;
			case "tap":
				if (gameplay.activeSelf && bgCollider.enabled) {
					gameplay.SendMessage("OnClick");
				}
				break;
			case "hit":
				GameObject other = GameObject.Find(arg);
				// Find sees only active objects, so a hidden or unknown name is ignored, and so is
				// any hit while the bird is kinematic.
				if (gameplay.activeSelf && !bird.rigidbody2D.isKinematic && other != null) {
					bird.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
				}
				break;
			// MonoBehaviour.Frame clears the key at its end, so Escape is seen only during the
			// frame run after the switch.
			case "back": Input.down = KeyCode.Escape; break;
			case "wait":
				// The argument must parse as a float; "wait 0.3" is Frames(0.3) = 15 frames, 14
				// here and one from the Frame call after the switch, and "wait 0" still runs that
				// one.
				for (int i = 1; i < MonoBehaviour.Frames(float.Parse(arg)); i++) {
					MonoBehaviour.Frame();
				}
				break;
			}
			Frame();
		}
	}

	/// <summary>
	/// A button on an inactive panel cannot be pressed, so its click is dropped.
	/// </summary>
	static void Click(GameObject panel, string method) {
		if (panel.activeSelf) {
			panel.SendMessage(method);
		}
	}

	/// <summary>
	/// Runs one engine frame, then prints one line per active panel in the order menu, game, over.
	/// </summary>
	void Frame() {
		MonoBehaviour.Frame();
		if (menu.activeSelf) {
			Console.WriteLine($"menu: played {mainMenu.gamesPlayedLabel.text}, best {mainMenu.highScoreLabel.text}, sound {menuSound.mainTexture?.name}");
		}
		if (gameplay.activeSelf) {
			// Spike names, each with a leading space, in array order (left spikes 1 to 5, then
			// right), e.g. " LeftSpike1 RightSpike1".
			string spikesOut = string.Concat(spikes.Where(s => s.transform.localPosition == s.GetComponent<TweenPosition>().to).Select(s => " " + s.name));
			Console.WriteLine($"game: score {scoreLabel.text}, bird {birdTexture.mainTexture?.name} {birdTexture.flip}, velocity {bird.rigidbody2D.velocity}, background {background.color}, spikes out:{spikesOut}");
		}
		if (over.activeSelf) {
			Console.WriteLine($"over: score {gameover.scoreLabel.text}, best {gameover.highScoreLabel.text}, played {gameover.gamesPlayedLabel.text}, sound {gameover.buttonSound.mainTexture?.name}");
		}
	}
}

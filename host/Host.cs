// The start's part of the engine: builds each scene of the build order from the objects that the
// scripts find, index or are wired to, as the Unity scenes lay them out, and carries out typed
// commands. The tests play the game through it too.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static readonly string[] buildOrder = { "MainMenu", "CarSelection", "LevelSelection", "Gameplay", "GameOver" };

	public static void Start (string scene = "MainMenu") {
		Engine.buildOrder = buildOrder;
		Engine.buildScene = Build;
		Engine.Load (Array.IndexOf (buildOrder, scene));
	}

	static GameObject Make (string name, bool active = true, GameObject parent = null) {
		GameObject o = new GameObject (name);
		o.SetActive (active);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	static void Clips (GameObject o) {
		Animation animation = o.AddComponent<Animation> ();
		animation.clips.Add (new AnimationClip { name = "Run" });
		animation.clips.Add (new AnimationClip { name = "Idled" });
	}

	static void Build (string scene) {
		GameObject music = Make ("Music");
		AudioSource click = Make ("ButtonClick").AddComponent<AudioSource> ();
		switch (scene) {
		case "MainMenu":
			MainMenu menu = Make ("MainMenu").AddComponent<MainMenu> ();
			menu.exitDialog = Make ("ExitDialog", false);
			menu.soundDialog = Make ("SoundDialog", false);
			menu.buttonClick = click;
			menu.music = music;
			menu.removeads = Make ("RemoveAds");
			break;
		case "CarSelection":
			GameObject camera = Make ("Main Camera");
			Make ("Model1", false, camera);
			Make ("Model2", false, camera);
			CarSelection cars = Make ("CarSelection").AddComponent<CarSelection> ();
			cars.buttonClick = click;
			cars.music = music;
			break;
		case "LevelSelection":
			for (int i = 1; i <= 10; i++) {
				GameObject button = Make (i.ToString ());
				button.AddComponent<Image> ();
				button.AddComponent<Button> ();
				Make ("Lock" + i, true, button);
			}
			LevelSelection levels = Make ("LevelSelection").AddComponent<LevelSelection> ();
			levels.buttonClick = click;
			levels.music = music;
			levels.loading = Make ("Loading", false);
			levels.locked = Make ("Locked", false);
			break;
		case "Gameplay":
			BuildGameplay (music, click);
			break;
		case "GameOver":
			Make ("Tag").AddComponent<Image> ();
			Make ("Restart_1");
			GameOver over = Make ("GameOver").AddComponent<GameOver> ();
			over.nextButton = Make ("NextButton", false, Make ("Next"));
			over.restart2 = Make ("Restart_2", false);
			over.rateUsDialog = Make ("RateUsDialog", false);
			over.buttonClick = click;
			over.music = music;
			over.removeads = Make ("RemoveAds");
			break;
		}
	}

	// Cart children: 0 the three camera views, 1 and 2 shown while reversing, 3 the dog, 10 the
	// camera target. Level N starts at positionManager[N-1], its objectives lie ahead of it.
	static void BuildGameplay (GameObject music, AudioSource click) {
		CartManager manager = Make ("CartManager").AddComponent<CartManager> ();
		for (int c = 1; c <= 2; c++) {
			GameObject cart = Make ("Cart" + c, true, manager.gameObject);
			cart.tag = "Player";
			cart.AddComponent<CharacterController> ();
			cart.AddComponent<Collide> ();
			Clips (cart);
			AnimalController animal = cart.AddComponent<AnimalController> ();
			animal.rotationSpeed = 90f;
			animal.movementSpeed = 6f;
			GameObject views = Make ("Views", true, cart);
			for (int v = 1; v <= 3; v++) Make ("View" + v, false, views);
			Make ("Reverse1", false, cart);
			Make ("Reverse2", false, cart);
			GameObject dog = Make ("Dog", true, cart);
			Clips (dog);
			dog.AddComponent<AnimatingDogs> ().ac = animal;
			for (int p = 4; p < 10; p++) Make ("Part" + p, false, cart);
			Make ("CameraTarget", true, cart).transform.localPosition = new Vector3 (-0.25f, 2.69f, -6.56f);
		}
		manager.sfd = Make ("Camera");
		manager.sfd.AddComponent<SmoothFollowOld> ();
		manager.sfd_old = Make ("CameraOld");
		manager.sfd_old.AddComponent<SmoothFollowOld> ();
		manager.pauseDailog = Make ("PauseDialog", false);
		manager.buttonClick = click;
		manager.objDailog = Make ("ObjectiveDialog");
		manager.objectives = Make ("Objective", true, manager.objDailog).AddComponent<Text> ();
		manager.numberAnimation = Make ("NumberAnimation", false);
		manager.levelNumbers = Make ("LevelNumber").AddComponent<Text> ();
		manager.dogBark = Make ("DogBark").AddComponent<AudioSource> ();
		manager.music = music;
		manager.positionManager = new GameObject[10];
		GameObject levelManager = Make ("LevelManager");
		levelManager.AddComponent<TargetObjectives> ();
		for (int i = 0; i < 10; i++) {
			manager.positionManager[i] = Make ("Start" + (i + 1), false);
			manager.positionManager[i].transform.localPosition = new Vector3 (20f * i, 0f, 0f);
			GameObject level = Make ("Level" + (i + 1), false, levelManager);
			Make ("Pick", true, level).transform.localPosition = new Vector3 (20f * i, 0f, 6f);
			Make ("Drop", true, level).transform.localPosition = new Vector3 (20f * i + 6f, 0f, 12f);
		}
		Make ("Arrow").AddComponent<ArrowScript> ();
		Make ("Ground").tag = "Ground";
	}

	/// <summary>
	/// One typed command: the name of a public method of the scene's scripts presses that button
	/// (its argument names the button object), "key NAME" releases that key in the next frame or
	/// holds the Horizontal axis (Left, Right, None), "hit NAME" collides the player's cart with that
	/// object, "frames N" runs N frames and "show" prints the scene. Every other command is followed
	/// by one frame.
	/// </summary>
	public static void Command (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0]) {
		case "show":
			Show ();
			return;
		case "frames":
			for (int i = int.Parse (words[1]); i > 0; i--) Engine.Frame ();
			return;
		case "key":
			Input.horizontal = words[1] == "Left" ? -1f : words[1] == "Right" ? 1f : 0f;
			if (Input.horizontal == 0f) Input.keyUp = Enum.Parse<KeyCode> (words[1]);
			break;
		case "hit":
			Collision collision = new Collision { gameObject = GameObject.Find (words[1]) };
			foreach (MonoBehaviour script in GameObject.FindWithTag ("Player").scripts) Engine.Send (script, "OnCollisionEnter", collision);
			break;
		default:
			Press (words);
			break;
		}
		Engine.Frame ();
	}

	static void Press (string[] words) {
		foreach (MonoBehaviour script in Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.scripts)) {
			MethodInfo method = script.GetType ().GetMethod (words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method == null) continue;
			object[] args = method.GetParameters ().Select ((p, i) => typeof (Component).IsAssignableFrom (p.ParameterType)
				? GameObject.Find (words[i + 1]).GetComponent (p.ParameterType)
				: Convert.ChangeType (words[i + 1], p.ParameterType)).ToArray ();
			Engine.Send (script, words[0], args);
			return;
		}
		Debug.Log ("no button " + words[0] + " here");
	}

	static void Show () {
		Debug.Log ("scene " + buildOrder[Application.loadedLevel] + ", timeScale " + Time.timeScale);
		foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy)) {
			Text text = o.GetComponent<Text> ();
			Image image = o.GetComponent<Image> ();
			Debug.Log ("  " + o.name + " at " + o.transform.position + (text != null ? " \"" + text.text + "\"" : "")
				+ (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : ""));
		}
		Debug.Log ("  prefs: " + string.Join (", ", PlayerPrefs.values.Select (p => p.Key + "=" + p.Value)));
	}
}

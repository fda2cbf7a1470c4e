// The host's part, which the engine and the editor would do: builds the scenes "menu", "AdMobM" and
// "game" in code, with the objects and inspector links that the scripts read, and plays the
// animator controllers. Art and sound are blank placeholders: names only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine.SceneBuilder calls Build with a scene name after the old scene's objects are gone. Each
/// builder makes its objects by hand and fills the fields that the scripts read.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Holds 33 letters in order. Each letter gives a button under AlfavitPanel and, at the same
	/// index, a prefab in bukvs, where "_" is appended as index 33.
	/// </summary>
	public const string Alphabet = "АБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯ";

	public static void Build(string name)
	{
		// A name not handled here builds nothing, which leaves an empty scene.
		if (name == "menu")
		{
			Menu();
		}
		else if (name == "game")
		{
			Game();
		}
		else if (name == "AdMobM")
		{
			// Its only script loads the menu in its first Start, so the menu is built at the end
			// of that frame.
			new GameObject("AdMobM", typeof(AdSceneStandIn));
		}
	}

	static GameObject Obj(string name, Transform parent, Vector3 position, params Type[] types)
	{
		GameObject obj = new GameObject(name, types);
		// The object is parented first and the local position is set afterwards, so position is
		// relative to the parent, or to the world when parent is null.
		obj.transform.parent = parent;
		obj.transform.localPosition = position;
		return obj;
	}

	static Transform Point(string name, Vector3 position, float yaw)
	{
		// Makes a root marker for paths and seats, turned yaw degrees about the vertical axis.
		Transform point = Obj(name, null, position).transform;
		point.rotation = Quaternion.Euler(0, yaw, 0);
		return point;
	}

	static GameObject Ui(string name, Transform parent, float x, float y, bool shown, params Type[] types)
	{
		// Every UI object gets a RectTransform besides the types asked for; shown decides whether
		// it starts active.
		GameObject obj = Obj(name, parent, new Vector3(x, y, 0), types.Append(typeof(RectTransform)).ToArray());
		obj.SetActive(shown);
		return obj;
	}

	static Transform Label(string name, Transform parent, float x, float y, string text)
	{
		GameObject label = Ui(name, parent, x, y, true, typeof(Text));
		label.GetComponent<Text>().text = text;
		return label.transform;
	}

	static void Menu()
	{
		// The game scene turns fog off again.
		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.03f;
		Transform canvas = Ui("Canvas", null, 0, 0, true).transform;
		// The name panel starts inactive, and its InputField starts with a preset name.
		GameObject main1 = Ui("Main1", canvas, 400, 300, false);
		Transform name = Ui("Name", main1.transform, 0, 100, true, typeof(InputField)).transform;
		name.GetComponent<InputField>().text = "Игрок";
		Transform progress = Label("Progress", canvas, 400, 300, "");
		// Starts hidden and is handed to MainControl as TextDost.
		progress.gameObject.SetActive(false);

		// This one object carries the looping menu music and MainControl, which also gets the name
		// field.
		GameObject control = Obj("ControlObject", null, Vector3.zero, typeof(AudioSource), typeof(MainControl));
		control.GetComponent<AudioSource>().clip = new AudioClip("menu_music");
		control.GetComponent<AudioSource>().loop = true;
		control.GetComponent<MainControl>().TextDost = progress;
		control.GetComponent<MainControl>().InputName = name;

		// Made before the camera, so that a tap's ray leaves from where the camera was when it was aimed.
		ButtonClick click = Obj("ButtonClick", null, Vector3.zero, typeof(ButtonClick)).GetComponent<ButtonClick>();
		click.Main1 = main1.transform;
		click.ControlObject = control.transform;
		Material plain = new Material("item"), lit = new Material("item_lit");
		string[] items = { "new_game", "progress", "exit" };
		for (int i = 0; i < items.Length; i++)
		{
			// The three items stand 2 units apart, at y 2, 0 and -2. Each has a 4 by 1.5 box, so a
			// tap's ray can hit it. All items share the plain and lit materials given to
			// ChangeMaterial.
			GameObject obj = Obj(items[i], null, new Vector3(0, 2 - 2 * i, 0), typeof(BoxCollider), typeof(Renderer), typeof(ChangeMaterial));
			obj.GetComponent<BoxCollider>().size = new Vector3(4, 1.5f, 0.5f);
			obj.GetComponent<Renderer>().material = plain;
			obj.GetComponent<ChangeMaterial>().mat1 = plain;
			obj.GetComponent<ChangeMaterial>().mat2 = lit;
		}

		// The camera sits 14 units in front of the items, with no rotation set; FastBloom starts
		// disabled.
		GameObject camera = Obj("Main Camera", null, new Vector3(0, 1, -14), typeof(Camera), typeof(FollowPointsLookAt), typeof(FastBloom), typeof(BloomAndLensFlares), typeof(AutoStartPostEffect));
		camera.GetComponent<FastBloom>().enabled = false;
		FollowPointsLookAt intro = camera.GetComponent<FollowPointsLookAt>();
		// The target is found by name, so this must come after the items are made.
		intro.target = GameObject.Find("progress").transform;
		intro.point = new[] { Point("intro1", new Vector3(2, 1.5f, -12), 0), Point("intro2", new Vector3(-2, 0.5f, -11), 0), Point("intro3", new Vector3(0, 1, -13), 0) };

		GameObject ambience = Obj("Ambience", null, Vector3.zero, typeof(AudioSource), typeof(AudioControlScript));
		AudioControlScript sounds = ambience.GetComponent<AudioControlScript>();
		sounds.a = new AudioClip("a");
		sounds.b = new AudioClip("b");
		sounds.h = new AudioClip("h");
		sounds.r = new AudioClip("r");
		FollowPoints3 bird = Obj("bird", null, new Vector3(-6, 4, 5), typeof(FollowPoints3)).GetComponent<FollowPoints3>();
		// The bird gets two path points and an end point, each turned by its own yaw.
		bird.point = new[] { Point("bird1", new Vector3(6, 4, 5), 90), Point("bird2", new Vector3(6, 5, 15), 0) };
		bird.pointEnd = Point("birdEnd", new Vector3(0, 8, 20), 0);
		GameObject dancer = Obj("dancer", null, new Vector3(5, -1, 2), typeof(Animator), typeof(ControlXZK));
		Obj("VisibleObjects", null, Vector3.zero, typeof(EnableVisibleObjects)).GetComponent<EnableVisibleObjects>().objects = new[] { dancer, bird.gameObject };
	}

	static void Game()
	{
		RenderSettings.fog = false;
		// FollowPoints starts disabled with three points: one at the camera's own start position,
		// a board view turned -90 degrees, and a return point at the origin.
		GameObject camera = Obj("Main Camera", null, new Vector3(0, 3, -9), typeof(Camera), typeof(MouseOrbit22), typeof(FollowPoints));
		FollowPoints follow = camera.GetComponent<FollowPoints>();
		follow.enabled = false;
		follow.TimeTranslation = 1;
		follow.speedRotation = 3;
		follow.point = new[] { Point("camera_start", new Vector3(0, 3, -9), 0), Point("board_view", new Vector3(-28, 3, 0), -90), Point("camera_return", Vector3.zero, 0) };

		Transform canvas = Ui("Canvas", null, 0, 0, true).transform;
		Transform hud = Label("GUI1", canvas, 100, 560, "");
		// Every panel below starts inactive, so Host refuses its buttons until a script shows it.
		GameObject listen = Ui("ListenKubovich", canvas, 400, 450, false);
		Label("Text", listen.transform, 0, 0, "");
		GameObject talk = Ui("TalkUser", canvas, 400, 300, false, typeof(ContentSizeFitter), typeof(BallonTipScript));
		Label("Text", talk.transform, 0, 0, "");
		GameObject variant1 = Ui("Variant1", canvas, 400, 100, false);
		GameObject slovo = Ui("VariantSlovo", canvas, 400, 100, false);
		Ui("Word", slovo.transform, 0, 0, true, typeof(InputField));
		GameObject variant4 = Ui("Variant4", canvas, 400, 100, false);
		GameObject prizVariant = Ui("PanelPrizVariant", canvas, 400, 100, false);
		GameObject imagePriz = Ui("ImagePriz", canvas, 400, 300, false, typeof(Image));
		GameObject superIgra = Ui("PanelSelectSuperIgra", canvas, 400, 300, false);
		GameObject alfavit = Ui("AlfavitPanel", canvas, 400, 150, false);
		foreach (char letter in Alphabet)
		{
			// Each label is named by its letter, so Host's letter command and Screen find it by
			// that name.
			Label(letter.ToString(), alfavit.transform, 0, 0, letter.ToString());
		}
		GameObject selection = Ui("SelectionPrizePanel", canvas, 0, 0, false);
		Transform tablo = Ui("PrizeTablo", selection.transform, 0, 0, true).transform;
		// The array has 28 slots so that Check1 to Check27 sit at their own numbers, and index 0
		// stays null. Rows step 40 down the screen: row 1 is at y 560, row 2 at 520.
		Transform[] checks = new Transform[28];
		for (int i = 1; i < checks.Length; i++)
		{
			// Each toggle after its two labels, rows downwards from the top of the screen.
			Label("Prize" + i, tablo, 100, 600 - 40 * i, "Приз " + i);
			Label("Price" + i, tablo, 500, 600 - 40 * i, "");
			checks[i] = Ui("Check" + i, tablo, 700, 600 - 40 * i, true, typeof(Toggle)).transform;
		}
		Transform ochki = Label("TextOchki", selection.transform, 400, 40, "");

		// The board holds 23 slots at x -42, spaced along z from -11 to 11. Each slot is a box
		// thin in x, so a tap can hit a single slot.
		Transform letters = Obj("letters", null, new Vector3(-42, 3, 0)).transform;
		for (int i = 0; i < 23; i++)
		{
			Obj("letter" + (i + 1), letters, new Vector3(0, 0, i - 11), typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(0.2f, 0.9f, 0.9f);
		}
		// Holds one prefab per letter in Alphabet order, then "_" last.
		Transform[] bukvs = Alphabet.Select(letter => GameObject.Prefab(letter.ToString()).transform).Append(GameObject.Prefab("_").transform).ToArray();
		Transform[] avatars = new Transform[6];
		for (int i = 0; i < avatars.Length; i++)
		{
			// All six avatars share AvatarController. The box is 1.8 high and centred 0.9 up, so
			// it rests on the origin plane, and the head point sits at 1.6.
			GameObject avatar = GameObject.Prefab("avatar" + (i + 1), typeof(Animator), typeof(PointRotatoinCamera), typeof(ControlAnimFM), typeof(BoxCollider));
			avatar.GetComponent<Animator>().runtimeAnimatorController = AvatarController;
			avatar.GetComponent<BoxCollider>().center = new Vector3(0, 0.9f, 0);
			avatar.GetComponent<BoxCollider>().size = new Vector3(0.8f, 1.8f, 0.8f);
			avatar.GetComponent<PointRotatoinCamera>().PointRotation = Obj("head", avatar.transform, new Vector3(0, 1.6f, 0)).transform;
			avatars[i] = avatar.transform;
		}
		Transform[] seats = new Transform[3];
		for (int i = 0; i < seats.Length; i++)
		{
			// The three seats lie on a circle of radius 3 round the origin. Each is rotated, and
			// turned, by 120 degrees more than the last: 0, 120 and 240.
			seats[i] = Point("GamePos" + (i + 1), Quaternion.Euler(0, 120 * i, 0) * new Vector3(0, 0, -3), 120 * i);
		}

		// admin holds the game scripts; the host, the box and the wheel reach it through its
		// transform.
		GameObject admin = Obj("admin", null, Vector3.zero, typeof(AudioSource), typeof(Control1), typeof(BaseQuestions), typeof(ShowUnityAds));
		// The host starts near the board, which stands at x -42.
		GameObject host = Obj("host", null, new Vector3(-39, 0, -12), typeof(Animator), typeof(AudioSource), typeof(ControlXZ));
		host.GetComponent<Animator>().runtimeAnimatorController = HostController;
		ControlXZ hostScript = host.GetComponent<ControlXZ>();
		hostScript.OZ = false;
		hostScript.admin = admin.transform;
		hostScript.letters = letters;
		hostScript.AudioSource1 = host.GetComponent<AudioSource>();
		hostScript.WaveOpen = new AudioClip("open_letter");

		GameObject yashik = Obj("yashik", null, new Vector3(46.03f, 6.86f, -34.64f), typeof(BoxCollider), typeof(BoxControl));
		yashik.GetComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
		// This trigger box lies 50 units below. Engine's trigger pass sends OnTriggerEnter to both
		// this trigger and any box that comes to overlap it.
		GameObject trigger = Obj("BoxEnd", null, new Vector3(0, -50, 0), typeof(BoxCollider), typeof(BoxEndTrigger));
		trigger.GetComponent<BoxCollider>().isTrigger = true;
		trigger.GetComponent<BoxCollider>().size = new Vector3(2, 3, 2);
		// The carrier before the wheel: it rewrites flag1 in its Update, so it must see the flag that
		// the wheel's stop sets later in the same frame only through the animator.
		GameObject carrier = Obj("carrier", null, new Vector3(40, 0.11f, -30), typeof(Animator), typeof(ControlXZCarry));
		carrier.GetComponent<Animator>().runtimeAnimatorController = CarrierController;
		ControlXZCarry carry = carrier.GetComponent<ControlXZCarry>();
		carry.speedRotation = 90;
		carry.BoxChild = yashik.transform;
		carry.BoxEndTriggerOB = trigger.transform;
		// The seven flags are listed in path order, and carry0 is the carrier's own start
		// position.
		carry.flags = new[] { Point("carry0", new Vector3(40, 0.11f, -30), -60), Point("carry1", new Vector3(30, 0.11f, -24), -60), Point("carry2", new Vector3(28, 0.11f, -22), -60),
			Point("carry3", new Vector3(8, 0.11f, -8), -60), Point("carry4", new Vector3(30, 0.11f, -24), 120), Point("carry5", new Vector3(32, 0.11f, -25), 120), Point("carry6", new Vector3(40, 2.82f, -30), 120) };
		yashik.GetComponent<BoxControl>().admin = admin.transform;
		// The hand is a child of the carrier, so it moves with it, 1 up and 0.6 ahead.
		yashik.GetComponent<BoxControl>().hand = Obj("hand", carrier.transform, new Vector3(0, 1, 0.6f)).transform;
		// control.baraban below finds this wheel by name, so it must be made first.
		Obj("baraban", null, new Vector3(0, 1, 0), typeof(RotateObject)).GetComponent<RotateObject>().admin = admin.transform;

		// Every field below is set while the scene is built, before Control1's Awake and Start run
		// in the next frame.
		Control1 control = admin.GetComponent<Control1>();
		// Makes 30 sprites: index 0 is named dengi, and 1 to 29 are priz1 to priz29.
		control.PrizPref = Enumerable.Range(0, 30).Select(i => new Sprite(i == 0 ? "dengi" : "priz" + i)).ToArray();
		control.PanelPrizVariant = prizVariant.transform;
		control.ImagePriz = imagePriz.transform;
		control.CarryPriz = carrier.transform;
		control.Yashik = yashik.transform;
		control.UserAvatarPref = avatars;
		control.GamePos1 = seats[0];
		control.GamePos2 = seats[1];
		control.GamePos3 = seats[2];
		control.ListenKubovich = listen.transform;
		control.TalkUser = talk.transform;
		control.Variant1 = variant1.transform;
		control.VariantSlovo = slovo.transform;
		control.letters = letters;
		control.bukvs = bukvs;
		control.GUI1 = hud;
		control.baraban = GameObject.Find("baraban").transform;
		control.AlfavitPanel = alfavit.transform;
		control.LetterFlag1Pref = GameObject.Prefab("flag").transform;
		control.SelectionPrizePanel = selection.transform;
		control.PrizeTablo = tablo;
		// Slot 0 stays null; Host's tick command and Screen use only 1-27.
		control.PrizeCheck = checks;
		control.TextOchki = ochki;
		control.PanelSelectSuperIgra = superIgra.transform;
		control.Variant4 = variant4.transform;
		control.CheckImage = new Sprite("check");
		control.AudioSource1 = admin.GetComponent<AudioSource>();
		control.WaveStart = new AudioClip("start");
		control.WaveBankrupt = new AudioClip("bankrupt");
		control.WaveWinner = new AudioClip("winner");
		control.WaveScoresx2 = new AudioClip("scores_x2");
		control.WaveWrongLetter = new AudioClip("wrong_letter");
		control.WaveSectorpriz = new AudioClip("sector_priz");
	}

	/// <summary>The host: walks to the board, raises his hand once for each letter to open, walks back.</summary>
	static readonly Controller HostController = new Controller("idle1")
		.On("idle1", animator => { animator.SetBool("flag2", true); return animator.GetBool("run") ? "start_walk" : null; })
		.On("start_walk", animator => { animator.SetBool("flag2", false); return animator.stateTime >= 0.5f ? "walk_f" : null; })
		.On("walk_f", Controller.After(2, "ruka"))
		.On("ruka", animator => animator.stateTime < 1.5f ? null : animator.GetBool("returnFlag") ? "walk_f 0" : "start_walk 0")
		.On("start_walk 0", Controller.After(0.5f, "ruka"))
		.On("walk_f 0", Controller.After(2, "idle1"));

	/// <summary>The carrier: on flag1 brings the box to the stage, turns and walks back.</summary>
	static readonly Controller CarrierController = new Controller("idle")
		.On("idle", animator => animator.GetBool("flag1") ? "walkcarry2" : null)
		.On("walkcarry2", Controller.After(2, "stage_down"))
		.On("stage_down", Controller.After(0.5f, "walkcarry2_f"))
		.On("walkcarry2_f", Controller.After(2, "carry_down"))
		.On("carry_down", Controller.After(0.5f, "left_turn180"))
		.On("left_turn180", Controller.After(0.5f, "walk_f"))
		.On("walk_f", Controller.After(2, "stage"))
		.On("stage", Controller.After(0.5f, "walk_f 0"))
		.On("walk_f 0", Controller.After(2, "idle"));

	/// <summary>A seated player: spins the wheel on Barab.</summary>
	static readonly Controller AvatarController = new Controller("idle")
		.On("idle", animator => animator.GetBool("Barab") ? "barab" : null)
		.On("barab", Controller.After(1, "idle"));
}

/// <summary>The part of an animator controller asset: each state goes on to the state its rule names.</summary>
public class Controller : RuntimeAnimatorController
{
	readonly string entry;
	/// <summary>
	/// Holds one rule per state name, and a rule returns the next state or null to stay. Names such
	/// as "walk_f 0" are states separate from "walk_f".
	/// </summary>
	readonly Dictionary<string, Func<Animator, string>> rules = new Dictionary<string, Func<Animator, string>>();

	public Controller(string entry)
	{
		this.entry = entry;
	}

	public Controller On(string state, Func<Animator, string> rule)
	{
		// A second rule for the same state replaces the first; returning this lets the calls
		// chain.
		rules[state] = rule;
		return this;
	}

	public static Func<Animator, string> After(float seconds, string next)
	{
		// Engine.Frame adds 0.02 to stateTime before each Evaluate. So a state entered at
		// stateTime 0 with After(2, x) moves on at the evaluation where stateTime first reaches 2,
		// about 100 frames later.
		return animator => animator.stateTime >= seconds ? next : null;
	}

	public override void Evaluate(Animator animator)
	{
		// With no state yet, the entry state is played. A state that has no rule makes the
		// dictionary throw KeyNotFoundException, which propagates out of Engine.Frame.
		string next = animator.state == null ? entry : rules[animator.state](animator);
		if (next != null)
		{
			animator.Play(next);
		}
	}
}

/// <summary>A stand-in for the ad scene's script: it shows no ad and goes on to the menu.</summary>
public class AdSceneStandIn : MonoBehaviour
{
	void Start()
	{
		// LoadLevel only records the name; the engine builds the menu at the end of this frame.
		Application.LoadLevel("menu");
	}
}

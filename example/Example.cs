// The host's part: it builds each scene as Unity would load it, runs its frames and prints what happens.
using System;
using System.Globalization;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// Frame length in seconds; each Run step adds it to now and to the engine clock, so Run(1.1f)
	/// from zero takes 22 frames.
	/// </summary>
	public const float dt = 0.05f;
	/// <summary>
	/// Absolute seconds since Load; Run takes an absolute end time, which is why the moments below
	/// write now + 1f.
	/// </summary>
	public static float now;
	/// <summary>
	/// The last state printed. A null state never prints, and Load clears this so a scene's first
	/// state does.
	/// </summary>
	static string last;

	public static void Main(string[] args)
	{
		// Gives dots in the F2 numbers; only CurrentCulture changes, so Application.systemLanguage
		// still reads the OS UI culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		switch (args.Length > 0 ? args[0] : "")
		{
			case "language":
				// One frame runs Awake and Start; GetChild(0) throws if languageRoot still has no
				// child by then.
				LanguageFbx fbx = Language();
				Run(dt);
				Console.WriteLine($"system language {Application.systemLanguage}, languageRoot holds {fbx.languageRoot.GetChild(0).name}");
				break;
			case "light":
				Renderer light = Light();
				Run(1.1f, () => $"alpha {light.material.color.a:F2}");
				break;
			case "cement":
				CementDrawHand cement = Cement();
				// The engine's == also counts a destroyed object as null, which prints "hint
				// gone".
				Run(4f, () => cement == null ? "hint gone" : Parts(cement.scale_CTR, cement.handMesh, cement.hand)
					+ $", tap {On(cement.tapPartical.isPlaying)}, path {On(cement.dragPath.activeSelf)}");
				break;
			case "hand":
				int beams = 0;
				// A fourth argument that parses as an int is the beam count. Otherwise it is a
				// message sent to the hint after 2 s, with 0 beams: "hand PAINT Hint Foo" sends
				// Foo.
				string message = args.Length > 3 && !int.TryParse(args[3], out beams) ? args[3] : null;
				Hand_Share hint = Hand(Enum.Parse<CameraOverView.CAMERASTATE>(args[1]), args[2], beams);
				Func<string> state = () => hint == null ? "hint gone" : Parts(hint.scale_CTR, hint.handMesh, hint.hand) + $", hand at {hint.handMain.position}"
					+ $", particle {On(hint.tapParticle.isPlaying)}{(hint.tapParticle.enableEmission ? "" : " (no emission)")}, path {On(hint.handPath.enabled)}";
				Run(2f, state);
				if (message != null)
					hint.gameObject.SendMessage(message);
				Run(5f, state);
				Console.WriteLine("camera state OVERVIEW");
				CameraOverView.cameraState = (int)CameraOverView.CAMERASTATE.OVERVIEW;
				Run(5.1f, state);
				break;
			case "credits":
				string[] size = (args.Length > 1 ? args[1] : "1136x640").Split('x');
				Credits credits = Credits(int.Parse(size[0]), int.Parse(size[1]));
				// Each moment acts, then prints. A click costs two frames (0.1 s) and the drag
				// eleven, raising the held pointer from half to full height.
				foreach (var (moment, act) in new (string, Action)[] {
					("start", () => Run(dt)),
					("click on nothing", () => Click(0.1f, 0.9f)),
					("click on the credits button", () => Click(0.5f, 0.5f)),
					("1 s later", () => Run(now + 1f)),
					("1 s later", () => Run(now + 1f)),
					("2 s later", () => Run(now + 2f)),
					("press on the credits, drag up", () => { for (int i = 0; i <= 10; i++) Press(0.5f, 0.5f + i * 0.05f, true); }),
					("let go", () => Press(0.5f, 1f, false)),
					("1 s later", () => Run(now + 1f)),
					("click on the back button", () => Click(0.5f, 0.1f)),
					("click there again 0.2 s later", () => { Run(now + 0.2f); Click(0.5f, 0.1f); }),
					("1 s later", () => Run(now + 1f)),
					("1.5 s later", () => Run(now + 1.5f)) })
				{
					act();
					AudioSource sound = credits.cam.GetComponent<AudioSource>();
					Console.WriteLine($"{now:F2}s {moment}: sound {On(sound.isPlaying)}, camera {credits.cam.transform.position} turned {credits.cam.transform.rotation.eulerAngles}"
						+ $"\n  credits button {Button(credits.btnCredits)}, back button {Button(credits.overbtn)}, background collider {On(credits.backgroundCollider.enabled)}"
						+ $"\n  shelter {On(credits.shelter.activeSelf)}, rate {On(credits.rate.activeSelf)}, credits {(credits.targetCredit == null ? "none" : "at " + credits.targetCredit.position)}");
					// The flag stays set once played, so clearing it here makes "sound on" mean
					// played since the previous line.
					sound.isPlaying = false;
				}
				break;
			default:
				Console.WriteLine("scenes: language, light, cement, credits [WxH], hand STATE NAME [BEAMS|MESSAGE]");
				break;
		}
	}

	// Runs frames up to the time given, printing the state when it changes.
	public static void Run(float until, Func<string> state = null)
	{
		// The 0.001 slack absorbs drift in a sum of 0.05f steps, which could otherwise add one
		// frame.
		while (now < until - 0.001f)
		{
			Engine.Step(dt);
			now += dt;
			string shown = state?.Invoke();
			if (shown != last)
				Console.WriteLine($"{now:F2}s {shown}");
			last = shown;
		}
	}

	// The pointer at a fraction of the screen's width and height, held or not, for one frame.
	public static void Press(float x, float y, bool down)
	{
		Input.mousePosition = new Vector3(x * Screen.width, y * Screen.height, 0f);
		Input.mouseButton = down;
		// Engine.Step copies mouseButton into its last-frame flag at the end, so a press counts as
		// a key-down on this frame only.
		Run(now + dt);
	}

	public static void Click(float x, float y)
	{
		Press(x, y, true);
		Press(x, y, false);
	}

	static string On(bool on) => on ? "on" : "off";

	static string Button(GameObject button) => $"opacity {button.renderer.material.GetFloat("_Opacity"):F2} collider {On(button.collider.enabled)}";

	static string Parts(Transform scale, Renderer mesh, Animator hand) => $"scale {scale.localScale.x:F2}, mesh {On(mesh.enabled)}, animator {hand.state ?? "-"}";

	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject made = new GameObject(name);
		// The parent is set first, so x, y, z are local. The parent setter keeps the world
		// position, so the reverse order would not.
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static void Load()
	{
		// Screen and the static camera state and beam count carry over from any earlier scene.
		Engine.Reset();
		now = 0f;
		last = null;
	}

	public static LanguageFbx Language()
	{
		Load();
		LanguageFbx fbx = Make("Language").AddComponent<LanguageFbx>();
		fbx.languageRoot = Make("languageRoot", null, 0f, 2f).transform;
		return fbx;
	}

	public static Renderer Light()
	{
		Load();
		GameObject light = Make("CameraLight");
		light.AddComponent<ChangeCameraLight>();
		// Awake and Start wait for the first Step, so the Renderer added after the behaviour is
		// already there.
		return light.AddComponent<Renderer>();
	}

	public static CementDrawHand Cement()
	{
		Load();
		CementDrawHand cement = Make("CementDrawHand").AddComponent<CementDrawHand>();
		cement.hand = cement.gameObject.AddComponent<Animator>();
		cement.scale_CTR = Make("scale_CTR", cement.transform).transform;
		cement.handMesh = Make("handMesh", cement.scale_CTR).AddComponent<Renderer>();
		cement.tapPartical = Make("tapPartical", cement.transform).AddComponent<ParticleSystem>();
		cement.dragPath = Make("dragPath", cement.transform);
		cement.dragPath.SetActive(false);
		// Sends PlayTrailPath at 0.2 s, StopTrailPath at 1 s and ScaleOut at 1.5 s of time spent
		// in "Animation".
		cement.gameObject.AddComponent<Clip>().events = new object[] { 0.2f, "PlayTrailPath", 1f, "StopTrailPath", 1.5f, "ScaleOut" };
		return cement;
	}

	public static Hand_Share Hand(CameraOverView.CAMERASTATE state, string name, int beams)
	{
		Load();
		CameraOverView.cameraState = (int)state;
		CraneControl.beamNumberOut = beams;
		Make("RoofHandTargetPosition", null, 10f, 8f);
		Hand_Share hint = Make(name).AddComponent<Hand_Share>();
		hint.hand = hint.gameObject.AddComponent<Animator>();
		hint.target = Make("target", hint.transform).transform;
		hint.handTarget = Make("handTarget", hint.target, 0f, -2f).transform;
		hint.handTarget2 = Make("handTarget2", hint.target, 3f, -2f).transform;
		hint.handMain = Make("handMain", hint.transform).transform;
		hint.scale_CTR = Make("scale_CTR", hint.handMain).transform;
		hint.handMesh = Make("handMesh", hint.scale_CTR).AddComponent<Renderer>();
		hint.handPath = Make("handPath", hint.handMain).AddComponent<TrailRenderer>();
		hint.handPath.enabled = false;
		hint.tapParticle = Make("tapParticle", hint.handMain).AddComponent<ParticleSystem>();
		hint.canSeeScale = 0.1f;
		hint.MoveScale = 1f;
		hint.moveTime = 1f;
		hint.gameObject.AddComponent<Clip>().events = new object[] { 0.3f, "StartTrailRender", 1f, "StopPaintTrailRender", 1.5f, "HandAnimationEnd" };
		return hint;
	}

	public static Credits Credits(int width, int height)
	{
		Load();
		Screen.SetResolution(width, height, false);
		Credits credits = Make("Credits").AddComponent<Credits>();
		credits.cam = Make("Main Camera");
		credits.cam.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		credits.cam.AddComponent<Camera>();
		credits.cam.AddComponent<AudioSource>();
		credits.target = Make("CreditsCameraTarget", null, 20f).transform;
		credits.target.rotation = Quaternion.Euler(new Vector3(0f, 190f, 0f));
		// At 1136x640, click (0.5, 0.5) casts along -z from the camera and hits this box at z -5.
		// Click (0.1, 0.9) lands at x 7.1, y 4, because the 180° turn flips the screen's -7.1, so
		// it misses.
		credits.btnCredits = Button("L02_CreditsButton", 0f, 0f, -5f, 2f, 1f, true);
		// Click (0.5, 0.1) aims 4 units below the camera's centre, which is this button's y of -4
		// while the camera is at y 0.
		credits.overbtn = Button("Credits_BackButton", 19f, -4f, -5f, 4f, 1f, false);
		credits.backgroundCollider = Button("LB_CREDITS_01", 20f, 0f, -10f, 20f, 12f, false).collider;
		credits.shelter = Make("shelter");
		credits.rate = Make("rate");
		credits.TargetStartPOS = Make("TargetStartPOS", null, 20f, -3f, -8f).transform;
		credits.targetEndPOS = Make("targetEndPOS", null, 20f, 3f, -8f).transform;
		credits.targetParent = Make("targetParent", null, 20f, 0f, -8f).transform;
		return credits;
	}

	static GameObject Button(string name, float x, float y, float z, float width, float height, bool on)
	{
		GameObject button = Make(name, null, x, y, z);
		button.transform.localScale = new Vector3(width, height, 0.2f);
		button.AddComponent<Renderer>().material.SetFloat("_Opacity", on ? 1f : 0f);
		button.AddComponent<Collider>().enabled = on;
		return button;
	}
}

// An animation clip's events, sent to the animator's object at their moments while it plays "Animation".
public class Clip : MonoBehaviour
{
	/// <summary>
	/// Alternating boxed float times, in rising order, and message names; a time written as an int
	/// fails the float cast.
	/// </summary>
	public object[] events;
	float time;
	/// <summary>
	/// This is never reset, so events do not replay when "Animation" is entered again.
	/// </summary>
	int next;

	void Update()
	{
		if (gameObject.GetComponent<Animator>().state != "Animation")
			return;
		time += Time.deltaTime;
		// Every event whose time has passed fires in order, even two in one frame. The 0.001 slack
		// lets the 0.2 s event fire on the fourth frame despite drift.
		for (; next < events.Length && time >= (float)events[next] - 0.001f; next += 2)
			gameObject.SendMessage((string)events[next + 1]);
	}
}

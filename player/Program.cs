// The start: a console player that does the engine host's part. It builds the scenes and prefabs
// the game loads by name, runs the frame loop, takes typed commands as the player's input and
// prints what the screen shows. See README.md for the options and commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

public static class Program
{
	/// <summary>
	/// The exit code is 0 after a normal end and 2 for an unknown option or scene.
	/// </summary>
	public static int Main(string[] args)
	{
		return Run(args, Console.In, Console.Out);
	}

	/// <summary>
	/// Runs the game from its first scene, reading one command a line until "quit", the end of the
	/// input or the game quitting by itself.
	/// </summary>
	public static int Run(string[] args, TextReader input, TextWriter output)
	{
		// Engine output goes to the same writer as the command echo, so both appear in one stream
		// and in order.
		Engine.Out = output;
		StartOptions options = new StartOptions();
		// Options are read left to right; --scene and --prefs take the next argument as their
		// value and skip past it.
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
			case "--full":
				options.full = true;
				break;
			case "--touch":
				options.touch = true;
				break;
			case "--scene":
				options.scene = args[++i];
				break;
			case "--prefs":
				options.prefs = args[++i];
				break;
			default:
				output.WriteLine("unknown option " + args[i]);
				return 2;
			}
		}
		// Scenes must be registered before HasScene can find the requested one; the full and touch
		// flags reach Scenes through options.
		Scenes.Register(options);
		if (!Engine.HasScene(options.scene))
		{
			output.WriteLine("unknown scene " + options.scene);
			return 2;
		}
		// Prefs are loaded only after the scene is known to exist.
		PlayerPrefs.Load(options.prefs);
		output.WriteLine("scene " + options.scene);
		Engine.OpenFirstScene(options.scene);

		string line;
		// Stops at the end of input, or once a frame or a command has set quitRequested.
		while (!Engine.quitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without an echo.
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			output.WriteLine("> " + line);
			try
			{
				// Splits at the first space only: "slide Music Volume 0.5" gives the verb "slide"
				// and the rest "Music Volume 0.5".
				Command(line.Split(new char[] { ' ' }, 2), output);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				// Parse failures, unknown key names and missing arguments end here. "axis
				// Horizontal" with no value throws IndexOutOfRangeException; "slide x" with no
				// space passes a length of -1 to Substring, which throws
				// ArgumentOutOfRangeException, an ArgumentException.
				output.WriteLine("bad command " + line);
			}
		}
		Engine.Quit();
		output.WriteLine("quit");
		return 0;
	}

	internal class StartOptions
	{
		public bool full;
		public bool touch;
		/// <summary>
		/// These defaults are used when no option names a scene or a prefs file.
		/// </summary>
		public string scene = "loader";
		public string prefs = "playerprefs.txt";
	}

	// An app in the background runs no frames.
	static bool paused;

	/// <summary>
	/// parts[0] is the verb, and rest is the trimmed remainder, or empty when there is none.
	/// </summary>
	static void Command(string[] parts, TextWriter output)
	{
		string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0])
		{
		case "wait":
			// Counts 60 frames per second: "wait 1.5" runs 90 frames, and "wait 0.01" rounds 0.6
			// up to 1.
			int frames = (int)Math.Round(Number(rest) * 60f);
			// Ends early if the game quits or the app is paused.
			for (int i = 0; i < frames && !Engine.quitRequested && !paused; i++)
			{
				Engine.Frame();
			}
			break;
		case "key":
			// Key names match KeyCode without regard to case, so "key space" and "key Space" press
			// the same key.
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
			break;
		case "axis":
			string[] axis = rest.Split(' ');
			// "axis Horizontal -1" holds the Horizontal axis at -1.
			Input.HoldAxis(axis[0], Number(axis[1]));
			break;
		case "click":
			// A shown button is tapped first; otherwise the name is tried as an immediate-mode GUI
			// control.
			UIButton button = FindControl(rest);
			if (button != null)
			{
				button.Tap();
			}
			else if (!GUILayout.Click(rest))
			{
				output.WriteLine("no control " + rest);
			}
			break;
		case "hold":
		case "release":
			UIButton held = FindControl(rest);
			if (held == null)
			{
				output.WriteLine("no control " + rest);
			}
			else
			{
				// hold sets held to true, release sets it to false.
				held.held = parts[0] == "hold";
			}
			break;
		case "slide":
			// The value follows the last space, so the slider's name may itself contain spaces.
			int split = rest.LastIndexOf(' ');
			UISlider slider = FindControl(rest.Substring(0, split)) as UISlider;
			if (slider == null)
			{
				output.WriteLine("no slider " + rest.Substring(0, split));
			}
			else
			{
				slider.Value = Number(rest.Substring(split + 1));
			}
			break;
		case "touch":
			string[] touch = rest.Split(' ');
			// A second word names the bike part that touches; without one, the bike itself
			// touches.
			Touch(touch[0], touch.Length > 1 ? touch[1] : null, output);
			break;
		case "app":
			// Only "app pause" pauses, and any other argument resumes; while paused, wait runs no
			// frames.
			paused = rest == "pause";
			Engine.Broadcast("OnApplicationPause", paused);
			break;
		case "show":
			Show(output);
			break;
		case "quit":
			Engine.quitRequested = true;
			break;
		default:
			output.WriteLine("unknown command " + parts[0]);
			break;
		}
	}

	static float Number(string text)
	{
		// The invariant culture makes "0.5" parse the same way in every locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	#region screen
	/// <summary>
	/// Active, not hidden, its renderer on, and inside the GUI camera's view.
	/// </summary>
	static bool OnScreen(Component element, bool hidden)
	{
		if (hidden || !element.gameObject.activeInHierarchy)
		{
			return false;
		}
		Renderer renderer = element.GetComponent<Renderer>();
		if (renderer != null && !renderer.enabled)
		{
			return false;
		}
		UIManager ui = UIManager.instance;
		// With no GUI ray camera, nothing counts as shown.
		if (ui == null || ui.rayCamera == null)
		{
			return false;
		}
		Camera camera = ui.rayCamera;
		Vector3 p = element.transform.position;
		Vector3 c = camera.transform.position;
		float halfHeight = camera.orthographicSize;
		// Tests an orthographic view box: with orthographicSize 384 and aspect 4/3, x must lie
		// within 512 and y within 384 of the camera, and z must be in front of it.
		return Mathf.Abs(p.x - c.x) <= halfHeight * camera.aspect && Mathf.Abs(p.y - c.y) <= halfHeight && p.z > c.z;
	}

	static string PathOf(Component c)
	{
		Transform parent = c.transform.parent;
		// Goes up only one level: a Play button under Menu becomes Menu/Play.
		return parent == null ? c.name : parent.name + "/" + c.name;
	}

	static IEnumerable<UIButton> ShownControls()
	{
		foreach (GameObject go in Engine.ActiveObjects())
		{
			foreach (UIButton b in go.GetComponents<UIButton>())
			{
				// Only enabled controls are returned; hidden or off-screen ones are skipped.
				if (b.controlIsEnabled && OnScreen(b, b.IsHidden()))
				{
					yield return b;
				}
			}
		}
	}

	/// <summary>
	/// A shown, enabled control by name or by path "A/B"; for any other name, the first such
	/// control under the object of that name.
	/// </summary>
	static UIButton FindControl(string name)
	{
		// Collected once, so both passes search the same list.
		List<UIButton> shown = new List<UIButton>(ShownControls());
		foreach (UIButton b in shown)
		{
			if (b.name == name || PathOf(b) == name)
			{
				return b;
			}
		}
		// Second pass: an ancestor with that name at any depth, so "TiltButtons" finds the first
		// shown button under that frame.
		foreach (UIButton b in shown)
		{
			for (Transform t = b.transform.parent; t != null; t = t.parent)
			{
				if (t.name == name)
				{
					return b;
				}
			}
		}
		return null;
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.ActiveObjects())
		{
			foreach (Component c in go.components)
			{
				SpriteRoot sprite = c as SpriteRoot;
				SpriteText text = c as SpriteText;
				UIButton control = c as UIButton;
				// Only controls can carry the disabled mark.
				string disabled = control != null && !control.controlIsEnabled ? " disabled" : string.Empty;
				if (sprite != null && OnScreen(sprite, sprite.IsHidden()))
				{
					// Sprites print their description and fade state; shown texts print their text
					// in quotes.
					output.WriteLine("  " + PathOf(sprite) + " " + sprite.Describe() + sprite.Faded() + disabled);
				}
				else if (text != null && OnScreen(text, text.IsHidden()))
				{
					output.WriteLine("  " + PathOf(text) + " \"" + text.Text + "\"");
				}
			}
		}
		foreach (string drawn in GUILayout.shown)
		{
			output.WriteLine("  gui " + drawn);
		}
		foreach (GameObject go in Engine.ActiveObjects())
		{
			// Lists objects moved by iTween that are neither sprites nor hide-controlled frames,
			// with their position and rotation.
			if (go.GetComponent<iTween>() != null && go.GetComponent<SpriteRoot>() == null && go.GetComponent<GuiHideController>() == null)
			{
				output.WriteLine("  " + go.name + " at " + go.transform.position + " turned " + go.transform.eulerAngles);
			}
		}
		Player bike = Player.Exists() ? Player.instance : null;
		// The ragdoll line appears only when the bike object is inactive and its ragdoll is
		// active.
		if (bike != null && bike.gameObject.activeInHierarchy)
		{
			// Speed is the velocity's magnitude with one decimal, in invariant format.
			output.WriteLine("  bike " + bike.name + " at " + bike.transform.position + " speed " + bike.rigidbody.velocity.magnitude.ToString("0.0", CultureInfo.InvariantCulture));
		}
		else if (bike != null && bike.ragdollGo != null && bike.ragdollGo.activeInHierarchy)
		{
			output.WriteLine("  ragdoll " + bike.ragdollGo.name + " at " + bike.ragdollGo.transform.position);
		}
		PlayerCharacter rider = (PlayerCharacter)UnityEngine.Object.FindObjectOfType(typeof(PlayerCharacter));
		if (rider != null)
		{
			Transform seat = rider.transform.parent;
			// The rider's parent, if it has one, is reported as its seat.
			output.WriteLine("  rider " + rider.name + (seat != null ? " on " + seat.name : string.Empty) + " anim " + rider.GetComponentInChildren<Animation>().playing);
		}
		SmoothFollow follow = (SmoothFollow)UnityEngine.Object.FindObjectOfType(typeof(SmoothFollow));
		if (follow != null && follow.target != null)
		{
			output.WriteLine("  camera follows " + follow.target.name);
		}
		foreach (GameObject go in Engine.ActiveObjects())
		{
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			if (particles != null && particles.isPlaying)
			{
				output.WriteLine("  particles " + go.name);
			}
		}
	}
	#endregion

	#region touch
	/// <summary>
	/// The bike, or its part, touches an object: trigger messages when either collider is a
	/// trigger, else collision messages with a contact. Each goes to the collider's object and to
	/// the object holding its Rigidbody.
	/// </summary>
	static void Touch(string name, string part, TextWriter output)
	{
		// Finds the bike, its touching part and the target's collider, and stops with a message if
		// either collider is missing.
		Player bike = (Player)UnityEngine.Object.FindObjectOfType(typeof(Player));
		GameObject target = GameObject.Find(name);
		// With no part given, the bike's own name is searched; GetComponentsInChildren includes
		// the root, so the root's collider is used.
		Transform bikePart = bike == null ? null : FindChild(bike.transform, part == null ? bike.name : part);
		Collider own = bikePart == null ? null : bikePart.GetComponent<Collider>();
		// Takes the target's first collider, on the target itself or on a child.
		Collider other = target == null ? null : target.GetComponentInChildren<Collider>();
		if (own == null || other == null)
		{
			output.WriteLine("cannot touch " + name);
			return;
		}
		// One trigger is enough: the coin, NOS, trampoline and finish-line triggers get
		// OnTriggerEnter with the bike's collider.
		if (own.isTrigger || other.isTrigger)
		{
			Deliver(own, "OnTriggerEnter", other);
			Deliver(other, "OnTriggerEnter", own);
		}
		else
		{
			// Both sides get a contact placed at the bike part's position.
			Deliver(own, "OnCollisionEnter", Contact(own, other, own.transform.position));
			Deliver(other, "OnCollisionEnter", Contact(other, own, own.transform.position));
		}
	}

	static Transform FindChild(Transform root, string name)
	{
		foreach (Transform t in root.GetComponentsInChildren<Transform>())
		{
			if (t.name == name)
			{
				return t;
			}
		}
		return null;
	}

	/// <summary>
	/// A contact at the touching part of the bike.
	/// </summary>
	static Collision Contact(Collider self, Collider other, Vector3 at)
	{
		Rigidbody selfBody = self.attachedRigidbody;
		Rigidbody otherBody = other.attachedRigidbody;
		Collision hit = new Collision();
		hit.gameObject = other.gameObject;
		// Uses the body's transform when the other collider has a Rigidbody, else the collider's
		// own.
		hit.transform = otherBody != null ? otherBody.transform : other.transform;
		// The other's velocity minus this side's; a side without a Rigidbody counts as still.
		hit.relativeVelocity = (otherBody != null ? otherBody.velocity : Vector3.zero) - (selfBody != null ? selfBody.velocity : Vector3.zero);
		ContactPoint point = new ContactPoint();
		point.point = at;
		point.thisCollider = self;
		hit.contacts = new ContactPoint[] { point };
		return hit;
	}

	static void Deliver(Collider collider, string message, object argument)
	{
		collider.gameObject.SendMessage(message, argument);
		Rigidbody body = collider.attachedRigidbody;
		// Skipped when the collider sits on the body's own object, so no object receives the
		// message twice.
		if (body != null && body.gameObject != collider.gameObject)
		{
			body.gameObject.SendMessage(message, argument);
		}
	}
	#endregion
}

/*
 * Drives the game from console text: the constructor resets the game's statics and loads the level
 * Scene.Build creates, then Main passes each line to Run. Run turns a line into touches, keys,
 * waits or collisions for Host, advances frames of FrameLength and returns Show's text screen. The
 * fingers list is the only state kept between lines; it holds fingers put down until an up lifts
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: starts the game as a phone would, turns typed lines into touches, keys and
/// collisions, runs frames of 1/60 s and prints what a player sees and hears.
/// </summary>
public class Play
{
	const float FrameLength = 1f / 60;
	readonly List<Vector2> fingers = new List<Vector2>();

	public static void Main()
	{
		// Invariant culture keeps a decimal point in every number Show prints, whatever the
		// machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		var play = new Play();
		Console.WriteLine(play.Show());
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(play.Run(line));
	}

	/// <summary>A fresh start of the app: the scripts' statics as at launch, then the level.</summary>
	public Play()
	{
		// Writable statics of every type in the scripts' assembly are cleared, then its static
		// constructor runs again, so those types start from launch values; the clearing skips
		// const and readonly fields.
		foreach (var type in typeof(score).Assembly.GetTypes())
		{
			foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
			type.TypeInitializer?.Invoke(null, null);
		}
		Time.timeScale = 1;
		Host.levels[Scene.Level] = Scene.Build;
		Host.Load(Scene.Level);
	}

	/// <summary>Runs one typed line and returns the screen, or one line on what it did not know.</summary>
	public string Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return Show();
		var args = words.Skip(1).ToArray();
		switch (words[0])
		{
			case "tap":
			case "down":
			case "up":
				var points = Points(args, out var unknown);
				if (unknown != null) return "unknown name: " + unknown;
				if (words[0] == "up" && fingers.Count == 0) return "no finger is down";
				if (words[0] != "up")
				{
					fingers.Clear();
					fingers.AddRange(points);
					Touches(TouchPhase.Began);
				}
				// down keeps the fingers for a later up, while tap lifts them at once, two frames
				// in all.
				if (words[0] == "down") break;
				// For example, down start then up 0 0 gives Began at the button's centre and then
				// a Moved frame at the bottom-left pixel, where Host sends OnMouseExit if the
				// button is no longer under it. Ended follows and sends the button OnMouseUp.
				if (words[0] == "up" && !points[0].Equals(fingers[fingers.Count - 1]))
				{
					fingers[fingers.Count - 1] = points[0];
					Touches(TouchPhase.Moved);
				}
				Touches(TouchPhase.Ended);
				fingers.Clear();
				break;
			// A key lasts one frame, since Host clears keys after each; a key that does not parse
			// falls to the default case.
			case "key" when args.Length == 1 && Enum.TryParse<KeyCode>(args[0], true, out var key):
				Host.keys.Add(key);
				Host.Frame(FrameLength);
				break;
			case "wait" when args.Length == 1 && float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
				// wait 0.5 runs 30 frames and wait 0.005 runs none. Each frame advances game time
				// by FrameLength times Time.timeScale, so at scale 0 no game time passes.
				for (int i = 0; i < Math.Round(seconds / FrameLength); i++) Host.Frame(FrameLength);
				break;
			case "hit":
			case "leave":
				var a = args.Length == 2 ? Find(args[0]) : null;
				var b = args.Length == 2 ? Find(args[1]) : null;
				if (a == null || b == null) return "unknown name: " + string.Join(" ", args);
				Host.Collide(a, b, words[0] == "hit");
				Host.Frame(FrameLength);
				break;
			default:
				return "unknown line: " + line;
		}
		return Show();
	}

	void Touches(TouchPhase phase)
	{
		// Host turns only the first finger's touch into mouse messages.
		for (int i = 0; i < fingers.Count; i++) Host.touches.Add(new Touch { phase = phase, position = fingers[i] });
		Host.Frame(FrameLength);
	}

	/// <summary>"X Y" is a screen pixel; names are the centres of those objects' colliders.</summary>
	static List<Vector2> Points(string[] args, out string unknown)
	{
		unknown = null;
		// Two numbers make one pixel point; any other arguments, even 10 x, are taken as names.
		if (args.Length == 2 && float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
			return new List<Vector2> { new Vector2(x, y) };
		var points = new List<Vector2>();
		foreach (var name in args)
		{
			var g = Find(name);
			if (g == null) { unknown = name; return null; }
			var box = g.GetComponent<BoxCollider2D>();
			// The collider's offset is turned with the object and added to its position; scale is
			// not applied.
			var centre = g.transform.position + g.transform.rotation * (box == null ? Vector3.zero : (Vector3)box.offset);
			points.Add(Camera.main.WorldToScreenPoint(centre));
		}
		// An empty argument list is reported as (none), so callers never get an empty list without
		// unknown set.
		if (points.Count == 0) unknown = "(none)";
		return points;
	}

	/// <summary>A name the scene builder gave (assets aside), else the first shown object whose name starts with it.</summary>
	public static GameObject Find(string name) =>
		Scene.named.TryGetValue(name, out var g) && Host.objects.Contains(g) ? g : Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name.StartsWith(name));

	/// <summary>The screen as text: shown screens and buttons, texts, sounds since the last print, players, world, ads.</summary>
	public string Show()
	{
		var lines = new List<string>();
		// Only direct children that are active themselves and have a sprite are listed, so the
		// choice slots appear but not the pets inside them.
		var shown = new[] { "home", "choose", "tapScreen", "run", "result" }.Select(Scene.Get).Where(s => s.activeInHierarchy)
			.Select(s => s.name + " [" + string.Join(" ", s.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf && g.GetComponent<SpriteRenderer>() != null).Select(g => g.name + "=" + g.GetComponent<SpriteRenderer>().sprite.name)) + "]");
		var corner = Scene.Get("corner").GetComponent<SpriteRenderer>();
		lines.Add("shown: " + string.Join(" ", shown) + (corner.enabled ? " corner=" + corner.sprite.name : ""));
		lines.Add("texts: " + string.Join(" ", Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<GUIText>()).Where(t => t != null && t.text != "").Select(t => t.gameObject.name + "=" + t.text)));
		// heard is emptied only here, so each list covers everything played since the screen
		// printed before.
		lines.Add("heard: " + string.Join(", ", Host.heard.Select(s => s.clip + " " + (s.loudness == 0 ? "silent" : s.loudness.ToString("0.##")) + (s.pitch == 1 ? "" : " pitch " + s.pitch.ToString("0.##")))));
		Host.heard.Clear();
		foreach (var p in new[] { "player1", "player2" }.Select(Scene.Get).Select(g => g.GetComponent<character>()))
			lines.Add(p.gameObject.name + " at " + p.transform.position + " velocity " + p.GetComponent<Rigidbody2D>().velocity + (p.grounded ? " grounded" : " in the air") + " characterID " + p.GetComponent<Animator>().GetInteger("characterID"));
		var cam = Camera.main.transform;
		// Tilt read from the quaternion: 30 degrees about z has z = sin 15 and w = cos 15, so
		// atan2 gives 15, doubled to 30.
		lines.Add("time x" + Time.timeScale.ToString("0.00") + ", camera at " + cam.position + " tilt " + (2 * Math.Atan2(cam.rotation.z, cam.rotation.w) * 180 / Math.PI).ToString("0.0") + ", music volume " + Scene.Get("music").GetComponent<AudioSource>().volume);
		lines.Add("world: " + string.Join(", ", new[] { typeof(platform), typeof(easyPlatform), typeof(plant), typeof(building), typeof(background) }.Select(World)));
		lines.Add("ads: banner " + (AManager.registerdBanners.Values.Any(b => b.IsOnScreen) ? "on" : "off") + ", interstitials shown " + GoogleMobileAd.interstitialsShown);
		return string.Join(Environment.NewLine, lines);
	}

	static string World(Type kind)
	{
		// Four objects at x 3, 8, 13 and 18 print plant 4 x 3.0..18.0, and none prints plant 0.
		var xs = Host.objects.Where(g => g.activeInHierarchy && g.GetComponent(kind) != null).Select(g => g.transform.position.x).ToList();
		return kind.Name + " " + xs.Count + (xs.Count == 0 ? "" : " x " + xs.Min().ToString("0.0") + ".." + xs.Max().ToString("0.0"));
	}
}

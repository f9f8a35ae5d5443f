using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game, as the example makes it: a fresh engine and fresh game statics (as a new
/// process would have), the scenes, MainMenu, then typed commands.
/// </summary>
public sealed class Run {
	public readonly string Data;
	/// <summary>What the scripts' exceptions wrote to standard error during this run.</summary>
	public readonly StringWriter Errors = new StringWriter();

	public Run(string data = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		ResetStatics();
		Data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "data");
		Console.SetError(Errors);
		Scenes.Start(Data, platform);
	}

	/// <summary>A run that starts with this progress already saved in its PlayerPrefs file.</summary>
	public static Run WithSaved(params string[] keyValues) {
		string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "data");
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), string.Join("\n", keyValues).Replace('=', '\t'));
		return new Run(data);
	}

	/// <summary>A mobile run whose one-line save file holds this line.</summary>
	public static Run Mobile(string saveLine) {
		string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"), "data");
		Directory.CreateDirectory(data);
		File.WriteAllText(Path.Combine(data, "Main_File.txt"), saveLine + "\n");
		return new Run(data, RuntimePlatform.Android);
	}

	/// <summary>The first line of each exception the scripts logged.</summary>
	public string[] Faults() {
		return Errors.ToString().Split('\n').Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\w+\.\w+: ")).ToArray();
	}

	public string Saved() { return File.ReadAllText(Path.Combine(Data, "PlayerPrefs.txt")); }

	// The game's statics as a new process has them, taken once before any test changes them.
	static readonly List<(FieldInfo field, object value)> initialStatics = typeof(GameControlScript).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, Copy(f.GetValue(null)))).ToList();

	static object Copy(object value) { return value is Array a ? a.Clone() : value; }

	static void ResetStatics() {
		foreach ((FieldInfo field, object value) in initialStatics) field.SetValue(null, Copy(value));
	}

	public string Do(params string[] lines) {
		StringWriter output = new StringWriter();
		foreach (string line in lines) Commands.Execute(line, output);
		return output.ToString();
	}

	public string Screen() { return Host.DescribeScreen(); }

	/// <summary>The screen point of the first object in view whose path ends so, as "mouse" takes it.</summary>
	public string PointOf(string pathEnd) {
		Host.Seen seen = Host.ObjectsInView().First(s => s.path.EndsWith(pathEnd));
		return (int)seen.screenPoint.x + " " + (int)seen.screenPoint.y;
	}

	/// <summary>A GUI point in the middle of the first control showing this text, as "click" takes it.</summary>
	public string Control(string text) {
		if (!Host.Controls.Any(x => x.text == text)) throw new InvalidOperationException("no control \"" + text + "\" on\n" + Screen());
		GuiControl c = Host.Controls.First(x => x.text == text);
		return (int)(c.rect.x + c.rect.width / 2) + " " + (int)(c.rect.y + c.rect.height / 2);
	}

	/// <summary>Aims at a screen point and draws the bow for the given seconds before letting go.</summary>
	public void Shoot(string point, float seconds = 1.2f) {
		Do("mouse " + point, "hold Fire1", "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "release Fire1", "wait 0.02");
	}

	/// <summary>
	/// Draws the bow while steering the mouse each frame so that the held arrow's line, lifted for
	/// its drop at full power, runs through the centre of the target's collider, then lets go.
	/// </summary>
	public void ShootAt(GameObject target, float seconds = 1.2f) {
		Do("hold Fire1");
		for (int i = (int)(seconds / 0.02f); i > 0; i--) Aim(target);
		Do("release Fire1", "wait 0.4");
	}

	/// <summary>One frame of steering the held arrow's line onto the target.</summary>
	public void Aim(GameObject target) {
		GameObject arrow = GameObject.Find("Bow").GetComponent<BowComputerScript>().ourArrow;
		if (arrow && target) {
			Vector3 centre = target.GetComponent<Collider>().bounds.center, from = arrow.transform.position;
			float distance = Vector3.Distance(from, centre), flight = distance / 140f;
			Vector3 aim = Camera.main.WorldToScreenPoint(centre + Vector3.up * (4.905f * flight * flight));
			Vector3 heading = Camera.main.WorldToScreenPoint(from + arrow.transform.forward * distance);
			Vector3 mouse = Input.mousePosition + (aim - heading);
			Host.Mouse(mouse.x, mouse.y);
		}
		Do("wait 0.02");
	}

	/// <summary>Has the enemy creator make Goblins for level 8 until one comes with a shield.</summary>
	public EnemyScript ShieldedGoblin() {
		EnemyCreatorScript creator = Find<EnemyCreatorScript>("EnemyCreator");
		while (true) {
			EnemyScript made = creator.CreateEnemy(3, 7).GetComponent<EnemyScript>();
			if (made.transform.GetComponentInChildren<ShieldScript>()) {
				Do("wait 0.1");
				return made;
			}
		}
	}

	/// <summary>The first object in view whose path ends so.</summary>
	public GameObject Seen(string pathEnd) { return Host.ObjectsInView().FirstOrDefault(s => s.path.EndsWith(pathEnd)).gameObject; }

	/// <summary>A player who has played the tutorial, with this progress, shoots the Play sign.</summary>
	public static Run PastPlay(params string[] saved) {
		Run run = WithSaved(new[] { "<PlayedTutorial>=1" }.Concat(saved).ToArray());
		run.Do("wait 1");
		run.Shoot(run.PointOf("Play"));
		run.Do("wait 1.5");
		return run;
	}

	/// <summary>Starts a level from level select, as a player who has reached every level, up to ability select.</summary>
	public static Run ToLevel(string icon, params string[] saved) {
		Run run = PastPlay(new[] { "<LevelReached>=18" }.Concat(saved).ToArray());
		run.Do("click " + run.Control(icon), "wait 0.1");
		return run;
	}

	/// <summary>Starts a level and continues past ability select.</summary>
	public static Run AtLevel(string icon, params string[] saved) {
		Run run = ToLevel(icon, saved);
		run.Do("key c", "wait 0.1");
		return run;
	}

	/// <summary>Every enemy in the scene, living or dying.</summary>
	public static EnemyScript[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<EnemyScript>()).ToArray(); }

	/// <summary>The name of the arrow the desktop bow holds.</summary>
	public static string Held() { return GameObject.Find("Bow").GetComponent<BowComputerScript>().ourArrow.name; }

	public T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}

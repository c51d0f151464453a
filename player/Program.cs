// The start: builds the scene as the engine would load it, then reads commands, one a line, from
// standard input until "quit" or its end, and does the engine's part for each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		// "--ad-site FOLDER" starts the ad-site stand-in over FOLDER; otherwise an address may be given.
		string adSite = args.Length > 1 && args[0] == "--ad-site" ? AdSite.Start(args[1]).Root : args.Length > 0 ? args[0] : null;
		AppAnalytics.logToScreen = true;
		GameScene.Build(adSite);
		string line;
		while (!SceneRunner.QuitRequested && (line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			if (w[0] == "quit") break;
			try {
				Command(w);
			} catch (Exception e) {
				Console.WriteLine("? " + e.Message);
			}
		}
		Console.WriteLine(SceneRunner.QuitRequested ? "Application quit" : "bye");
		return 0;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new Exception("no object " + name);
		return go;
	}

	static void Command(string[] w)
	{
		switch (w[0]) {
			case "run": SceneRunner.Run(F(w[1])); Console.WriteLine(Status()); break;
			case "down": SceneRunner.MouseDown(Find(w[1]), w.Length > 3 ? F(w[2]) : Screen.width / 2, w.Length > 3 ? F(w[3]) : Screen.height / 2); break;
			case "up": SceneRunner.MouseUp(Find(w[1])); break;
			case "tap": SceneRunner.Touch(F(w[1]), F(w[2]), 0, 0, TouchPhase.Began); SceneRunner.Frame(); break;
			case "drag": SceneRunner.Touch(F(w[1]), F(w[2]), F(w[3]), F(w[4]), TouchPhase.Moved); SceneRunner.Frame(); break;
			case "gui": SceneRunner.GuiClick(F(w[1]), F(w[2])); SceneRunner.Frame(); break;
			case "key": SceneRunner.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); SceneRunner.Frame(); break;
			case "pause": SceneRunner.Pause(true); break;
			case "resume": SceneRunner.Pause(false); break;
			case "show": Show(Find(w[1])); break;
			case "set": Set(Find(w[1]), w[2], string.Join(" ", w.Skip(3))); break;
			default: throw new Exception("unknown command " + w[0]);
		}
	}

	/// <summary>Time, lead vehicle's curve, segment, position and direction, speed, coal, camera, game running.</summary>
	public static string Status()
	{
		SegmentPosition p = TrainMgrMain.train.getSegPos();
		SetGlobalSpeed speed = GameObject.Find("Speed").GetComponent<SetGlobalSpeed>();
		coalScript coal = GameObject.Find("Train/CoalWagon/Coal").GetComponent<coalScript>();
		parent_camera cam = GameObject.Find("MainCamera").GetComponent<parent_camera>();
		TrainMgrMain mgr = GameObject.Find("Managers/TrainManager").GetComponent<TrainMgrMain>();
		return string.Format(CultureInfo.InvariantCulture, "t={0:F2} curve={1} seg={2} pos={3:F2} up={4} speed={5:F2} coal={6:F1} cam={7} running={8}",
			Time.time, p.segment.getSpline().mayaName, p.segment.getSplineIx(), p.position, p.up, speed.globalSpeed, coal.coalLeft, cam.cameraIndex, mgr.gameRunning);
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(go.name + (go.activeInHierarchy ? "" : " (inactive)") + " at " + go.transform.position);
		foreach (Component c in go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go)) {
			var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
				.Select(f => f.Name + "=" + Value(f.GetValue(c)));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", fields));
		}
	}

	static string Value(object v)
	{
		if (v is Material m && m) return "Material(texture " + (m.mainTexture ? m.mainTexture.width + "x" + m.mainTexture.height : "none") + ", offset " + m.mainTextureOffset + ")";
		if (v is UnityEngine.Object o) return o ? (o.name == "" ? o.GetType().Name : o.name) : "null";
		if (v is Array a) return "[" + a.Length + "]";
		if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
		return v == null ? "null" : v.ToString();
	}

	static void Set(GameObject go, string target, string value)
	{
		string[] parts = target.Split('.');
		Component c = go.GetComponent(parts[0]) ?? throw new Exception("no component " + parts[0]);
		FieldInfo f = c.GetType().GetField(parts[1]) ?? throw new Exception("no field " + parts[1]);
		if (c is TrainMgrMain && f.Name.EndsWith("Enabled") || c is IAP_Mgr) throw new Exception("an attraction is unlocked only by its purchase");
		object v = f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture);
		f.SetValue(c, v);
	}
}

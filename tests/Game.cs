using UnityEngine;

/// <summary>Loads the player's scene with the billing and analytics stand-ins emptied.</summary>
public static class Game
{
	public const string NoAdSite = "http://127.0.0.1:9";

	public static TrainMgrMain Load(string adSite = NoAdSite, params string[] owned)
	{
		Unibiller.TestReset();
		foreach (string item in owned) Unibiller.TestMarkOwned(item);
		FlurryAndroid.calls.Clear();
		GameScene.Build(adSite);
		SceneRunner.CacheDir = TempDir();
		return Find<TrainMgrMain>("Managers/TrainManager");
	}

	/// <summary>Loads the scene and runs it until StartedGame has been posted.</summary>
	public static TrainMgrMain Started(string adSite = NoAdSite, params string[] owned)
	{
		TrainMgrMain mgr = Load(adSite, owned);
		for (int i = 0; i < 20 && !mgr.gameRunning; i++) SceneRunner.Run(0.5f);
		return mgr;
	}

	public static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

	/// <summary>A path in the checkout, found upwards from the test's folder.</summary>
	public static string Repo(string relative)
	{
		for (string dir = System.AppContext.BaseDirectory; dir != null; dir = System.IO.Path.GetDirectoryName(dir))
			if (System.IO.Directory.Exists(System.IO.Path.Combine(dir, "stubs")))
				return System.IO.Path.Combine(dir, relative);
		throw new System.IO.DirectoryNotFoundException(relative);
	}

	public static string TempDir()
	{
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "train-test-" + System.Guid.NewGuid().ToString("N"));
		System.IO.Directory.CreateDirectory(dir);
		return dir;
	}
}

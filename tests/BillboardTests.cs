/*
 * Runs the billboard system end to end: Site copies the stub ad site into a fresh temp folder and
 * serves it with AdSite, Play loads the game against that site with a chosen cache folder, and
 * Board looks up the spawned boards under _Billboards by name. Tests that rewrite bbs.json edit
 * only the copy, either after a first Play to check that the running set survives, or before it to
 * check refusal. Sharing one cache folder across two Play calls is how offline fallback is
 * checked. ExpressionRules builds Billboards straight from JSON, without a site.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class BillboardTests
{
	// A copy of the ad site's folder, served on a loopback port, and a game started against it.
	static AdSite Site(out string folder)
	{
		folder = Game.TempDir();
		string src = Game.Repo("stubs/adsite/site");
		// File.Copy does not create missing folders, so Images is made before the stub tree is
		// copied into the new temp folder.
		Directory.CreateDirectory(Path.Combine(folder, "Images"));
		foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
			File.Copy(f, Path.Combine(folder, Path.GetRelativePath(src, f)));
		return AdSite.Start(folder);
	}

	static void Play(string adSite, string cache, float seconds)
	{
		Game.Load(adSite);
		// Game.Load gives every load its own temp cache, so the caller's cache is set afterwards;
		// otherwise two Play calls could not share downloads.
		SceneRunner.CacheDir = cache;
		SceneRunner.Run(seconds);
	}

	/// <summary>
	/// Gives null instead of throwing when no board has that name.
	/// </summary>
	static BillboardCtrl Board(string name) { GameObject go = GameObject.Find("_Billboards/" + name); return go ? go.GetComponent<BillboardCtrl>() : null; }

	[Fact]
	public void TheSiteBillboardsStandWithTheirTexturesAndRollTheirFrames()
	{
		// Serves the stub folder itself, since this test never writes to it.
		AdSite site = AdSite.Start(Game.Repo("stubs/adsite/site"));
		Play(site.Root, Game.TempDir(), 4f);
		site.Stop();
		BillboardCtrl welcome = Board("Welcome"), caves = Board("Caves");
		Assert.Equal(new Vector3(-120, 8, -12), welcome.transform.position);
		// A 48-pixel-high texture shown at a y scale of 1/3 means three frames stacked vertically;
		// the y offset moves as they roll.
		Assert.Equal(48, welcome.getTexture().height);
		Assert.Equal(1f / 3, welcome.material.mainTextureScale.y, 4);
		// The orca cave is locked, so the first entry (the orca ad, column 0 in English) is on.
		Assert.Equal(32, caves.getTexture().width);
		Assert.Equal(0f, caves.material.mainTextureOffset.x);
		// Width 32 at x scale 0.5 gives two 16-pixel columns, and offset 0 picks the first one.
		Assert.Equal(0.5f, caves.material.mainTextureScale.x);
		Vector2 before = welcome.material.mainTextureOffset;
		// The site is already stopped, so the roll runs from the textures already loaded.
		SceneRunner.Run(2.5f);
		Assert.NotEqual(before.y, welcome.material.mainTextureOffset.y);
	}

	[Fact]
	public void ABbsJsonThatBreaksTheSchemaIsRefusedAndTheOneInUseKept()
	{
		AdSite site = Site(out string folder);
		Play(site.Root, Game.TempDir(), 4f);
		BillboardCtrl welcome = Board("Welcome");
		string json = File.ReadAllText(Path.Combine(folder, "bbs.json"));
		// Version 2 plus an unknown colour key makes the file fail validation; the valid copy was
		// fetched during the first Play.
		File.WriteAllText(Path.Combine(folder, "bbs.json"), json.Replace("\"version\": 1", "\"version\": 2").Replace("\"minTTL\": 30", "\"minTTL\": 30, \"colour\": \"'red'\""));
		SceneRunner.Pause(false);
		SceneRunner.Run(3f);
		site.Stop();
		Assert.Contains(SceneRunner.LogLines, l => l.StartsWith("Error validating") && l.Contains("bbs.json") && l.Contains("colour"));
		// The same instance, still alive, shows that the refused file did not rebuild or destroy
		// the board.
		Assert.Same(welcome, Board("Welcome"));
		Assert.True(welcome);
	}

	[Fact]
	public void WithTheSiteUnreachableTheCachedBbsJsonAndImagesAreUsed()
	{
		string cache = Game.TempDir();
		AdSite site = Site(out string folder);
		Play(site.Root, cache, 4f);
		site.Stop();
		// NoAdSite cannot be reached, so the board textures can only come from the files the first
		// run cached.
		Play(Game.NoAdSite, cache, 4f);
		Assert.Contains(SceneRunner.LogLines, l => l.StartsWith("Loading http://127.0.0.1:9/bbs.json returned error"));
		Assert.Equal(48, Board("Welcome").getTexture().height);
		Assert.Equal(32, Board("Caves").getTexture().width);
	}

	[Fact]
	public void AnImageNameThatClimbsOutOfTheCacheIsRefused()
	{
		AdSite site = Site(out string folder);
		// This name resolves two folders above the Images cache, so it must be refused before any
		// download or write.
		string json = File.ReadAllText(Path.Combine(folder, "bbs.json")).Replace("'welcome.png'", "'../../welcome.png'");
		File.WriteAllText(Path.Combine(folder, "bbs.json"), json);
		string cache = Game.TempDir();
		Play(site.Root, cache, 4f);
		site.Stop();
		Assert.Contains("Billboard image filename points outside the image cache: ../../welcome.png", SceneRunner.LogLines);
		// No log line shows the joined path, so no load was tried with it.
		Assert.DoesNotContain(SceneRunner.LogLines, l => l.Contains("Images/../../welcome.png"));
		Assert.Null(Board("Welcome").getTexture());
		// The parent of the cache is the temp root; nothing may be written there.
		Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(cache), "welcome.png")));
	}

	[Fact]
	public void ExpressionRules()
	{
		SceneRunner.Reset();
		SceneRunner.BeginScene();
		var builtins = new GameObject("SignMgr").AddComponent<BuiltinVarsAT>();
		builtins.trainMgr = new GameObject("TrainManager").AddComponent<TrainMgrMain>();
		builtins.init();
		var bbs = JsonConvert.DeserializeObject<Billboards>(@"{
			'version': 1, 'minTTL': 5,
			'variables': [{'name': 'AlpineTrain.orcaCaveEnabled', 'value': 'true'}, {'name': 'height', 'value': '6 + 2'}],
			'textures': [
				{'filename': ""lookup(2, 'none', 1, 'a', 2, 'b')"", 'regions': ['1', '1'], 'compress': 'false', 'compressHq': 'false'},
				{'filename': ""lookup(7, 'none', 1, 'a')"", 'regions': ['1', '1'], 'compress': 'false', 'compressHq': 'false'},
				{'filename': ""lookup(1, 'x', 2)"", 'regions': ['1', '1'], 'compress': 'false', 'compressHq': 'false'}],
			'billboards': [{'name': 'B', 'prefab': ""'/P'"", 'position': ['1.5', '2', 'height'], 'rotation': ['0', '0', '0'], 'rollDuration': 'undefinedVar',
				'schedule': [{'filename': ""'b'"", 'enabled': '[AlpineTrain.orcaCaveEnabled]', 'yDurations': ['1'], 'xIndex': ""'abc'""},
					{'filename': ""'none'"", 'enabled': '1 +', 'yDurations': ['1'], 'xIndex': '0'}]}]}");
		// init evaluates every expression against the builtins; assignVars later re-runs them
		// after a builtin changes.
		bbs.init(builtins);
		// A builtin shadows the variable of the same name.
		Assert.Equal(true, bbs.vars["AlpineTrain.orcaCaveEnabled"]);
		// The builtin orcaCaveEnabled starts false, so the entry is off until it is set and
		// assignVars re-evaluates.
		Assert.False(bbs.billboards[0].schedule[0].isEnabled);
		builtins.trainMgr.orcaCaveEnabled = true;
		bbs.assignVars();
		Assert.True(bbs.billboards[0].schedule[0].isEnabled);
		// lookup: a matching case, the default, and a bad argument count (which fails to "").
		Assert.Equal("b", bbs.textures[0].filenameStr);
		Assert.Equal("none", bbs.textures[1].filenameStr);
		Assert.Equal("", bbs.textures[2].filenameStr);
		// A failed expression gives its default; numbers of any kind serve a float.
		Assert.Equal(0, bbs.billboards[0].schedule[0].xIndexVal);
		Assert.Equal(0f, bbs.billboards[0].rollDurationVal);
		Assert.False(bbs.billboards[0].schedule[1].isEnabled);
		Assert.Equal(new Vector3(1.5f, 2, 8), bbs.billboards[0].positionVec);
		// Clears the hand-built scene so the next test starts empty.
		SceneRunner.Reset();
	}
}

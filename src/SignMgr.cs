/*
 * Keeps in-game billboards in step with a remote JSON config and its images, with a disk cache as
 * fallback. initAds must run first: it sets the cache folders, calls builtinVars.init and loads
 * the schema used by validateJsonFile, then does the first refresh. adService then loops,
 * refreshing whenever _TTL counts down to zero or a resume sets wakeUp. A refresh checks the
 * config, rebuilds the billboard GameObjects when the version is newer, then starts a separate
 * coroutine that loads and assigns images. The fetch coroutines return their output through a
 * shared fetchResult object that the caller reads after yielding.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;

[System.Serializable]
public class SignMgr : MonoBehaviour {
	public BuiltinVars builtinVars;
	/// <summary>
	/// Set by OnApplicationPause on resume and cleared by adService before it runs a refresh
	/// straight away.
	/// </summary>
	public bool wakeUp;
	public GameObject billboardsGO;

	public string AD_SITE_ROOT = "http://billboards.example";
	private string BBS_CONFIG_FILENAME = "bbs.json";
	/// <summary>
	/// Seconds until the next refresh when no config has been read yet.
	/// </summary>
	private int DEFAULT_MIN_TTL = 5;

	private string CACHE_DIR;
	private string IMAGE_CACHE_DIR;
	private JsonSchema _jsonSchema;
	private Billboards _bbsObj;
	/// <summary>
	/// Seconds left before adService refreshes again; it is reset by every refresh and lowered by
	/// one after each one-second wait.
	/// </summary>
	private float _TTL;

	/// <summary>
	/// Throws if the schema asset is missing. The asset name passed to Resources.Load leaves out
	/// the file extension.
	/// </summary>
	public virtual IEnumerator initAds()
	{
		CACHE_DIR = Application.temporaryCachePath;
		IMAGE_CACHE_DIR = Path.Combine(CACHE_DIR, "Images");
		this.wakeUp = false;
		builtinVars.init();
		TextAsset schemaTextAsset = Resources.Load("bbs-v1.schema") as TextAsset;
		if (schemaTextAsset == null) { throw new System.Exception("failed to load bbs-v1.schema.json from Resources folder"); }
		_jsonSchema = JsonSchema.Parse(schemaTextAsset.text);
		yield return StartCoroutine(updateBillboards());  // boots it up
	}
	
	/// <summary>
	/// Never ends. With _TTL at 5, five waits bring it to 0 and the sixth wait triggers the
	/// refresh, so about six seconds pass between refreshes.
	/// </summary>
	public virtual IEnumerator adService()
	{
		while(true) {
			if (wakeUp) {
				this.wakeUp = false;
				yield return StartCoroutine(updateBillboards());
			} else {
				yield return new WaitForSeconds(1);
				if (this._TTL == 0) { yield return StartCoroutine(updateBillboards()); }
				else { this._TTL -= 1;
				}
			}
		}
	}

	public virtual void OnApplicationPause(bool isPaused)
	{
		if (!isPaused) { this.wakeUp = true; }
	}

	/// <summary>
	/// _TTL is reset to the default first so a failed fetch is retried soon. There are three paths:
	/// a fresh download, a cache read when nothing is loaded yet, or keeping the current config and
	/// loading images from cache only.
	/// </summary>
	public virtual IEnumerator updateBillboards()
	{
		Debug.Log("Updating billboards...");
		this._TTL = DEFAULT_MIN_TTL;
		fetchResult result = new fetchResult();
		Billboards bbsFetched = null;
		yield return StartCoroutine(fetchFileHTTP(AD_SITE_ROOT + "/" + BBS_CONFIG_FILENAME, validateJsonFile, result));
		bbsFetched = result.obj as Billboards;
		if (bbsFetched != null) {
			this._TTL = bbsFetched.minTTL;
			// Old GameObjects are destroyed before the newer config replaces them. The raw bytes
			// are cached so a later start without network can still build the billboards.
			if (bbsFetched.versionLaterThan(this._bbsObj)) {
				if (this._bbsObj != null) {
					this.destroyBillboardGOs(this._bbsObj);
				}
				this._bbsObj = bbsFetched;
				this.writeFileToCache(Path.Combine(CACHE_DIR, BBS_CONFIG_FILENAME), result.www.bytes);
				// If init fails this returns null, so the next refresh acts as if no config were
				// loaded.
				this._bbsObj = this.createBillboards(this._bbsObj);
			}
			if (this._bbsObj != null) {
				// Started without being awaited, so image loading runs alongside the refresh loop.
				StartCoroutine(this.updateBillboardContent(this._bbsObj, false));
			}
		} else if (this._bbsObj == null) {
			yield return StartCoroutine(fetchFileCache(Path.Combine(CACHE_DIR, BBS_CONFIG_FILENAME), validateJsonFile, result));  // try cache
			this._bbsObj = result.obj as Billboards;
			if (this._bbsObj != null) {
				this._TTL = this._bbsObj.minTTL;
				this._bbsObj = this.createBillboards(this._bbsObj);
				if (this._bbsObj != null) {
					StartCoroutine(this.updateBillboardContent(this._bbsObj, true));
				}
			} //else: give up
		} else {
			this._TTL = this._bbsObj.minTTL;
			StartCoroutine(this.updateBillboardContent(this._bbsObj, true));
		}
	}
	
	/// <summary>
	/// A prefabStr starting with "/" is found as a scene object and cloned; any other value is
	/// loaded from Resources. A billboard with no prefab, or with a prefab lacking BillboardCtrl,
	/// keeps a null controller and is skipped in later passes.
	/// </summary>
	public virtual Billboards createBillboards(Billboards bbs)
	{
		try {
			bbs.init(builtinVars);
		} catch (System.Exception err) {
			Debug.Log("Error creating billboards: " + err.Message);
			return null;
		}
		if (this.billboardsGO == null) { this.billboardsGO = new GameObject("_Billboards"); }
		foreach (Billboard bb in bbs.billboards) {
			Object prefabObj = null;
			if (bb.prefabStr.StartsWith("/")) { //path
				prefabObj = GameObject.Find(bb.prefabStr);
			} else {
				prefabObj = Resources.Load(bb.prefabStr);
			}
			if (prefabObj == null) {
				Debug.Log("Cannot find billboard prefab in Resources folder: " + bb.prefabStr);
			} else {
				GameObject newGO = Instantiate(prefabObj, bb.positionVec, Quaternion.Euler(bb.rotationVec)) as GameObject;
				newGO.transform.parent = this.billboardsGO.transform;
				newGO.name = bb.name;
				bb.controller = newGO.GetComponent<BillboardCtrl>();
				if (bb.controller == null) {
					Debug.Log("Billboard prefab does not have a BillboardCtrl script attached");
					Destroy(newGO);
				} else {
					bb.controller.init(bb.rollDurationVal);
				}
			}
		}
		return bbs;
	}

	/// <summary>
	/// Only billboards with a controller ever got a GameObject.
	/// </summary>
	public virtual void destroyBillboardGOs(Billboards bbs)
	{
		foreach (Billboard bb in bbs.billboards) {  // destroy every gameobject in prev billboard
			if (bb.controller)
				Destroy(bb.controller.transform.gameObject);
		}
	}

	/// <summary>
	/// Runs in three passes: collect the missing image names of active entries, fetch each name
	/// once, then load the textures and hand them to the controllers. The image cache is pruned at
	/// the end.
	/// </summary>
	public virtual IEnumerator updateBillboardContent(Billboards bbs, bool cacheOnly)
	{
		try {
			bbs.assignVars();
		} catch (System.Exception err) {
			Debug.Log("Error updating billboard variables: " + err.Message);
			yield break;
		}
		Dictionary<string, byte[]> imgBytes = new Dictionary<string, byte[]>();
		foreach (Billboard bb in bbs.billboards) {
			if (bb.controller == null) { continue; } // not instantiated
			bb.updateActiveEntry();
			if (bb.activeEntry != null && bb.activeEntry.texture.tex2D == null) {
				// A null value marks an image still needed, and the key removes duplicate names.
				imgBytes[bb.activeEntry.filenameStr] = null;
			}
		}
		// The keys are copied because values are assigned inside the loop, which would break
		// enumeration of Keys directly.
		List<string> imgFilenamesStr = new List<string>(imgBytes.Keys);
		fetchResult result = new fetchResult();
		foreach (string filenameStr in imgFilenamesStr) {
			// each image is only downloaded once (often the same image, with different texts)
			string imagePath = imageCachePath(filenameStr);
			if (imagePath == null) {
				Debug.Log("Billboard image filename points outside the image cache: " + filenameStr);
				continue;
			}
			yield return StartCoroutine(fetchFileCache(imagePath, validateImageFile, result));
			if (result.obj != null) {
				// A cached copy wins. HTTP is tried only on a cache miss and only when cacheOnly
				// is false.
				imgBytes[filenameStr] = result.www.bytes;
			} else if (!cacheOnly) {
				yield return StartCoroutine(fetchFileHTTP(AD_SITE_ROOT + "/Images/" + filenameStr, validateImageFile, result));
				if (result.obj != null) {
					imgBytes[filenameStr] = result.www.bytes;
					this.writeFileToCache(imagePath, result.www.bytes);
				}
			}
		}
		foreach (Billboard bb in bbs.billboards) {
			Texture currentTex = null;
			if (bb.controller && bb.activeEntry != null) {
				BillboardTexture entryTex = bb.activeEntry.texture;
				if (entryTex.tex2D == null) {
					// The value stays null when the name was rejected or every fetch failed, so
					// the texture is left unloaded.
					byte[] bytes = imgBytes[entryTex.filenameStr];
					if (bytes != null) {
						try {
							entryTex.loadTex2D(bytes);
						} catch (System.Exception err) {
							Debug.Log("Error loading billboard " + bb.name + " texture: " + err.Message);
						}
					}
				}
				currentTex = bb.controller.getTexture();
				// An unchanged texture is not reassigned on each refresh.
				if (entryTex.tex2D != currentTex) {
					try {
						bb.controller.setTexture(entryTex.tex2D, bb.activeEntry.texture.regionsVec, bb.activeEntry.yDurationsVec, bb.activeEntry.xIndexVal);
					} catch (System.Exception err) {
						Debug.Log("Error setting billboard " + bb.name + " texture: " + err.Message);
					}
				}
			}
		}
		this.cleanImageCache(bbs);
	}
	
	/// <summary>
	/// Any file read without error counts as valid, because callers treat only a null return as a
	/// failure.
	/// </summary>
	public virtual object validateImageFile(WWW www)
	{
		return www;
	}

	/// <summary>
	/// With the cache at /c/Images, the name a.png gives /c/Images/a.png, while ../x becomes /c/x
	/// and gets null. The trailing separator stops /c/ImagesX from passing the prefix test.
	/// </summary>
	private string imageCachePath(string filenameStr)
	{
		try {
			string baseDir = Path.GetFullPath(IMAGE_CACHE_DIR);
			string fsPath = Path.GetFullPath(Path.Combine(baseDir, filenameStr));
			string prefix = baseDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return fsPath.StartsWith(prefix, System.StringComparison.Ordinal) ? fsPath : null;
		} catch (System.Exception) {
			return null;
		}
	}

	/// <summary>
	/// The result is cleared first so values from an earlier call do not linger. result.www is set
	/// only when the validator returns non-null.
	/// </summary>
	public virtual IEnumerator fetchFileHTTP(string url, System.Func<WWW, object> validatorFn, fetchResult result)
	{
		result.obj = null;
		result.www = null;
		Debug.Log("Attempting to fetch " + url);
		var www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error)) //"Success."
		{
			Debug.Log("Read file into memory.");
			try {
				result.obj = validatorFn(www);
			} catch (System.Exception err) {
				Debug.Log("Error validating " + url + ": " + err.Message);
			}
			if (result.obj != null) { result.www = www; }
		} else {
			Debug.Log("Loading " + url + " returned error: " + www.error);
		}
	}

	public virtual IEnumerator fetchFileCache(string fsPath, System.Func<WWW, object> validatorFn, fetchResult result)
	{
		result.obj = null;
		result.www = null;
		Debug.Log("Attempting to read cache file " + fsPath);
		if (System.IO.File.Exists(fsPath)) {
			string url = "file://" + fsPath.Replace(new System.String(Path.DirectorySeparatorChar, 1), "/");
			var www = new WWW(url);
			yield return www;
			if (string.IsNullOrEmpty(www.error)) //"Success."
			{
				Debug.Log("Read file into memory.");
				try {
					result.obj = validatorFn(www);
				} catch (System.Exception err) {
					Debug.Log("Error validating " + fsPath + ": " + err.Message);
				}
				// Deleting an invalid cached file sends the next attempt to HTTP.
				if (result.obj != null) { result.www = www; } else { System.IO.File.Delete(fsPath); } // cleanup if invalid
			} else {
				Debug.Log("Loading " + url + " returned error: " + www.error);
			}
		} else {
			Debug.Log("No file in cache.");
		}
	}

	public virtual void writeFileToCache (string fsPath, byte[] bytes)
	{
		Debug.Log("Writing cache file" + fsPath);
		try {
			Directory.CreateDirectory(Path.GetDirectoryName(fsPath));
			// FileMode.Create overwrites any existing file. Errors are only logged.
			using (BinaryWriter bw = new BinaryWriter(new FileStream(fsPath, FileMode.Create))) {
				bw.Write(bytes);
				bw.Close();  // required
			}
		} catch (System.Exception err) {
			Debug.Log("Error writing file: " + err.Message);
		}
	}

	public virtual Billboards validateJsonFile(WWW www)
	{
		JsonValidatingReader reader = new JsonValidatingReader(new JsonTextReader(new StringReader(www.text)));
		reader.Schema = _jsonSchema;
		JsonSerializer serializer = new JsonSerializer();
		// With no validation handler attached, a schema violation throws while reading. The fetch
		// methods catch this and leave result.obj null.
		Billboards bbsObj = serializer.Deserialize<Billboards>(reader);
		return bbsObj;
	}

	/// <summary>
	/// Only textures that have loaded count as current. Top-level files in the image cache are
	/// matched by bare name, and any other file is deleted, including images of entries that are
	/// not active.
	/// </summary>
	public virtual void cleanImageCache (Billboards bbs)
	{
		HashSet<string> curFileNames = new HashSet<string>();
		foreach (BillboardTexture tex in bbs.textures) {
			if (tex.tex2D) {
				curFileNames.Add(tex.filenameStr);
			}
		}
		try {//I/O required
			DirectoryInfo di = new DirectoryInfo(IMAGE_CACHE_DIR);
			if(di.Exists) {
				foreach (FileInfo fi in di.GetFiles()) {
					if (!curFileNames.Contains(fi.Name)) {
						Debug.Log("Deleting " + fi.Name);
						System.IO.File.Delete(fi.FullName);
					}
				}
			}
		} catch (System.Exception err) {
			Debug.Log("Error cleaning file cache: " + err.Message);
		}
	}
}

// Stand-in for the engine's runtime services: Time, Screen, Input, Application, SystemInfo,
// PlayerPrefs, Random, Debug, Resources, WWW and the coroutine yield types. Plain values; input
// is whatever the player or a test injects through SceneRunner.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Unlike Unity, which measures each frame, this returns the runner's fixed step, so every
		/// frame reports 1/60 s. timeScale also stays 1 and cannot be set.
		/// </summary>
		public static float deltaTime { get { return SceneRunner.Step; } }
		public static float smoothDeltaTime { get { return SceneRunner.Step; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float fixedTime { get { return time; } }
		public static float maximumDeltaTime { get { return 0.3333333f; } }
		/// <summary>
		/// This is the simulated clock, not the wall-clock time since startup that Unity reports.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float timeScale { get { return 1; } }
		public static int captureFramerate { get { return 0; } }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1024 by 768, whatever the window.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	/// <summary>
	/// This holds only some of Unity's keys, and its numeric values differ from Unity's, where
	/// Space is 32 and A is 97.
	/// </summary>
	public enum KeyCode { None, Space, Return, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum NPOTSupport { None, Restricted, Full }

	public static class Application
	{
		public static string absoluteURL { get { return ""; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static bool genuine { get { return true; } }
		public static bool genuineCheckAvailable { get { return false; } }
		public static bool isEditor { get { return false; } }
		public static bool isLoadingLevel { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isWebPlayer { get { return false; } }
		public static int levelCount { get { return 1; } }
		public static int loadedLevel { get { return 0; } }
		public static string loadedLevelName { get { return "Main"; } }
		public static string persistentDataPath { get { return SceneRunner.CacheDir; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool runInBackground { get { return false; } }
		public static string srcValue { get { return ""; } }
		public static int streamedBytes { get { return 0; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		/// <summary>The machine's language from LANG (de_DE.UTF-8 gives German), as on a desktop; unset or unknown gives English.</summary>
		public static SystemLanguage systemLanguage
		{
			get {
				string code = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.', '@')[0];
				try {
					if (code.Length >= 2 && Enum.TryParse(CultureInfo.GetCultureInfo(code).EnglishName.Split(' ')[0], out SystemLanguage language) && language != SystemLanguage.Unknown)
						return language;
				} catch (CultureNotFoundException) { }
				return SystemLanguage.English;
			}
		}
		/// <summary>
		/// This is getter-only and always 60, whereas Unity's default is -1 and scripts can set it.
		/// </summary>
		public static int targetFrameRate { get { return 60; } }
		public static string temporaryCachePath { get { return SceneRunner.CacheDir; } }
		public static string unityVersion { get { return "stand-in"; } }
		public static bool webSecurityEnabled { get { return false; } }
		/// <summary>
		/// This only sets a flag that makes SceneRunner.Run stop before its next frame. The process
		/// keeps running, unlike Unity, which closes the player.
		/// </summary>
		public static void Quit() { SceneRunner.QuitRequested = true; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string deviceUniqueIdentifier { get { return "0"; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsPixelFillrate { get { return 0; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static NPOTSupport npotSupport { get { return NPOTSupport.Full; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int supportedRenderTargetCount { get { return 0; } }
		public static bool supports3DTextures { get { return false; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsComputeShaders { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsInstancing { get { return false; } }
		public static bool supportsLocationService { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
		public static bool supportsRenderToCubemap { get { return false; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsStencil { get { return false; } }
		public static bool supportsVibration { get { return false; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs are held in memory only and cleared by SceneRunner.Reset, whereas Unity saves them
		/// to disk across runs.
		/// </summary>
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) ? (int)v : 0; }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random(1);
		/// <summary>
		/// NextDouble never reaches 1, so value and the float Range never return their upper bound,
		/// which Unity's include.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string s = message == null ? "Null" : message.ToString();
			SceneRunner.LogLines.Add(s);
			Console.WriteLine(s);
		}
	}

	public static class Resources
	{
		/// <summary>Finds Resources/NAME.* beside the program; text files load as TextAssets.</summary>
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			// Only .json and .txt files load, as TextAssets. Any other asset gives null, unlike
			// Unity, which loads textures, prefabs and other types too.
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				if (f.EndsWith(".json") || f.EndsWith(".txt")) return new TextAsset(File.ReadAllText(f)) { name = path };
			return null;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Fetches http(s) or file:// URLs; the fetch completes before the first yield on it.</summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// The request runs to completion, blocking, inside the constructor, so this is always
		/// true. Unity's WWW downloads in the background.
		/// </summary>
		public bool isDone { get { return true; } }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url)
		{
			this.url = url;
			try {
				if (url.StartsWith("file://")) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else {
					HttpResponseMessage r = http.GetAsync(url).GetAwaiter().GetResult();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
					else bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}
	}
}

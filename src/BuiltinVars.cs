/*
 * Maps fixed dotted names to getter delegates that read Unity Application, SystemInfo and Time
 * properties and the system clock, for use as expression parameters. getVar runs a getter on first
 * request and caches the value. Every later read until clear therefore sees that same value, and
 * Billboards.assignVars calls clear before re-evaluating variables. init must run before getVar or
 * clear, since it creates both dictionaries. Subclasses add names after calling the base init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Returns a built-in value boxed as object, so it can be handed to NCalc as a parameter result.
/// </summary>
public delegate object GetterDelegate();

[System.Serializable]
public class BuiltinVars : MonoBehaviour
{
    /// <summary>
    /// Public so Billboards.evalParam can test whether a name exists and subclasses can register
    /// more. The keys are the exact names used in expressions.
    /// </summary>
    public Dictionary<string, GetterDelegate> getters;
    /// <summary>
    /// Values already read since the last clear, keyed like getters.
    /// </summary>
    private Dictionary<string, object> _vars;
    
    public virtual void  init  (){
		getters = new Dictionary<string, GetterDelegate>();
		_vars = new Dictionary<string, object>();
		
		// Each lambda reads its property when called, not during init. A value therefore reflects
		// the moment of the first getVar after a clear.
		getters["Application.absoluteURL"]             = () => Application.absoluteURL;
		getters["Application.dataPath"]                = () => Application.dataPath;
		getters["Application.genuine"]                 = () => Application.genuine;
		getters["Application.genuineCheckAvailable"]   = () => Application.genuineCheckAvailable;
		getters["Application.isEditor"]                = () => Application.isEditor;
		getters["Application.isLoadingLevel"]          = () => Application.isLoadingLevel;
		getters["Application.isPlaying"]               = () => Application.isPlaying;
		getters["Application.isWebPlayer"]             = () => Application.isWebPlayer;
		getters["Application.levelCount"]              = () => Application.levelCount;
		getters["Application.loadedLevel"]             = () => Application.loadedLevel;
		getters["Application.loadedLevelName"]         = () => Application.loadedLevelName;
		getters["Application.persistentDataPath"]      = () => Application.persistentDataPath;
		getters["Application.platform"]                = () => Application.platform;
		getters["Application.runInBackground"]         = () => Application.runInBackground;
		getters["Application.srcValue"]                = () => Application.srcValue;
		getters["Application.streamedBytes"]           = () => Application.streamedBytes;
		getters["Application.streamingAssetsPath"]     = () => Application.streamingAssetsPath;
		// Yields the enum's name as a string rather than the enum value itself.
		getters["Application.systemLanguage"]          = () => Application.systemLanguage.ToString();
		getters["Application.targetFrameRate"]         = () => Application.targetFrameRate;
		getters["Application.temporaryCachePath"]      = () => Application.temporaryCachePath;
		getters["Application.unityVersion"]            = () => Application.unityVersion;
		getters["Application.webSecurityEnabled"]      = () => Application.webSecurityEnabled;
		
		// Device and graphics facts go through the same per-pass cache as every other getter.
		getters["SystemInfo.deviceModel"]                 = () => SystemInfo.deviceModel;
		getters["SystemInfo.deviceName"]                  = () => SystemInfo.deviceName;
		// Converted to the enum's name string, like systemLanguage.
		getters["SystemInfo.deviceType"]                  = () => SystemInfo.deviceType.ToString();
		getters["SystemInfo.deviceUniqueIdentifier"]      = () => SystemInfo.deviceUniqueIdentifier;
		getters["SystemInfo.graphicsDeviceID"]            = () => SystemInfo.graphicsDeviceID;
		getters["SystemInfo.graphicsDeviceName"]          = () => SystemInfo.graphicsDeviceName;
		getters["SystemInfo.graphicsDeviceVendor"]        = () => SystemInfo.graphicsDeviceVendor;
		getters["SystemInfo.graphicsDeviceVendorID"]      = () => SystemInfo.graphicsDeviceVendorID;
		getters["SystemInfo.graphicsDeviceVersion"]       = () => SystemInfo.graphicsDeviceVersion;
		getters["SystemInfo.graphicsMemorySize"]          = () => SystemInfo.graphicsMemorySize;
		getters["SystemInfo.graphicsPixelFillrate"]       = () => SystemInfo.graphicsPixelFillrate;
		getters["SystemInfo.graphicsShaderLevel"]         = () => SystemInfo.graphicsShaderLevel;
		getters["SystemInfo.npotSupport"]                 = () => SystemInfo.npotSupport.ToString();
		getters["SystemInfo.operatingSystem"]             = () => SystemInfo.operatingSystem;
		getters["SystemInfo.processorCount"]              = () => SystemInfo.processorCount;
		getters["SystemInfo.processorType"]               = () => SystemInfo.processorType;
		getters["SystemInfo.processorType"]               = () => SystemInfo.processorType;
		getters["SystemInfo.supportedRenderTargetCount"]  = () => SystemInfo.supportedRenderTargetCount;
		getters["SystemInfo.supports3DTextures"]          = () => SystemInfo.supports3DTextures;
		getters["SystemInfo.supportsAccelerometer"]       = () => SystemInfo.supportsAccelerometer;
		getters["SystemInfo.supportsComputeShaders"]      = () => SystemInfo.supportsComputeShaders;
		getters["SystemInfo.supportsGyroscope"]           = () => SystemInfo.supportsGyroscope;
		getters["SystemInfo.supportsImageEffects"]        = () => SystemInfo.supportsImageEffects;
		getters["SystemInfo.supportsInstancing"]          = () => SystemInfo.supportsInstancing;
		getters["SystemInfo.supportsLocationService"]     = () => SystemInfo.supportsLocationService;
		getters["SystemInfo.supportsRenderTextures"]      = () => SystemInfo.supportsRenderTextures;
		getters["SystemInfo.supportsRenderToCubemap"]     = () => SystemInfo.supportsRenderToCubemap;
		getters["SystemInfo.supportsShadows"]             = () => SystemInfo.supportsShadows;
		getters["SystemInfo.supportsStencil"]             = () => SystemInfo.supportsStencil;
		getters["SystemInfo.supportsVibration"]           = () => SystemInfo.supportsVibration;
		getters["SystemInfo.systemMemorySize"]            = () => SystemInfo.systemMemorySize;
        
		// Time values change every frame. The cache pins the value from the first read for all
		// expressions evaluated before the next clear.
		getters["Time.captureFramerate"]           = () => Time.captureFramerate;
		getters["Time.deltaTime"]                  = () => Time.deltaTime;
		getters["Time.fixedDeltaTime"]             = () => Time.fixedDeltaTime;
		getters["Time.fixedTime"]                  = () => Time.fixedTime;
		getters["Time.frameCount"]                 = () => Time.frameCount;
		getters["Time.maximumDeltaTime"]           = () => Time.maximumDeltaTime;
		getters["Time.realtimeSinceStartup"]       = () => Time.realtimeSinceStartup;
		getters["Time.smoothDeltaTime"]            = () => Time.smoothDeltaTime;
		getters["Time.time"]                       = () => Time.time;
		getters["Time.timeScale"]                  = () => Time.timeScale;
		getters["Time.timeSinceLevelLoad"]         = () => Time.timeSinceLevelLoad;
		
		// These return System.DateTime objects: Now and Today in local time, UtcNow in universal
		// time.
		getters["DateTime.Now"]            = () => System.DateTime.Now;
		getters["DateTime.Today"]          = () => System.DateTime.Today;
		getters["DateTime.UtcNow"]         = () => System.DateTime.UtcNow;
	}
    
    /// <summary>
    /// An unregistered name throws KeyNotFoundException from the getters lookup, which is why
    /// evalParam checks getters first. For example, two reads of Time.time between clears return
    /// the first cached value even if frames passed in between.
    /// </summary>
    public virtual object  getVar  ( string name ){
		if (_vars.ContainsKey(name))
			return _vars[name];
		else {
			object v = getters[name]();
			_vars[name] = v;
			return v;
		}
	}
    
    /// <summary>
    /// Only cached values are dropped; registered getters stay.
    /// </summary>
    public virtual void  clear  (){
		_vars.Clear();
	}
}

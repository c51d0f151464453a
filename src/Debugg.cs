/*
 * Copies inspector-set debug flags into static fields so other scripts, such as SetGlobalSpeed
 * reading _extraSpeed, can check them without a reference to this component.
 */
using UnityEngine;

public class Debugg : MonoBehaviour {
	
	
	public bool  Debugging;
	public bool noAudio;
	public bool noIntro;
	public bool  testPositionStart;
	public bool solveRoute;
	public bool freePlay;
	public bool extraSpeed;
	
	public static bool  _Debugging;
	public static bool _noAudio;
	public static bool _noIntro;
	public static bool  _testPositionStart;
	public static bool _solveRoute;
	public static bool _freePlay;
	public static bool _extraSpeed;
	
	
	public void  Awake (){
		_Debugging = Debugging;
		_noAudio = noAudio;
		_noIntro = noIntro;
		_testPositionStart = testPositionStart;
		_solveRoute = solveRoute;
		_freePlay = freePlay;
		_extraSpeed = extraSpeed;
	}
	
	
	/// <summary>
	/// Copies again every frame, so flags toggled in the inspector while running take effect at
	/// once.
	/// </summary>
	public void Update (){
		_Debugging = Debugging;
		_noAudio = noAudio;
		_noIntro = noIntro;
		_testPositionStart = testPositionStart;
		_solveRoute = solveRoute;
		_freePlay = freePlay;
		_extraSpeed = extraSpeed;
	
	}
}

// Stand-in for the iTween plug-in: MoveTo, RotateTo, ScaleTo and ValueTo animate over "time"
// seconds of frames, then send "onComplete" to "onCompleteTarget" (ValueTo sends each frame's value
// to "onUpdate" on "onUpdateTarget") by SendMessage. Keys are read case-insensitively; a new tween
// of the same kind on an object replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string _kind;
	Dictionary<string, object> _args;
	Vector3 _from, _to;
	float _fromValue, _toValue, _duration, _elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponentsInChildren<iTween>())
			if (old.gameObject == target && old._kind == kind) Destroy(old);
		var d = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) d[(string)e.Key] = e.Value;
		iTween tw = target.AddComponent<iTween>();
		tw._kind = kind;
		tw._args = d;
		// A missing time gives 1 s, as in the plug-in. Delay, speed, looptype and islocal, which
		// the plug-in honours, are ignored here.
		tw._duration = d.ContainsKey("time") ? Convert.ToSingle(d["time"]) : 1f;
		Transform t = target.transform;
		if (kind == "move") { tw._from = t.position; tw._to = (Vector3)d["position"]; }
		if (kind == "rotate") { tw._from = t.eulerAngles; tw._to = (Vector3)d["rotation"]; }
		if (kind == "scale") { tw._from = t.localScale; tw._to = (Vector3)d["scale"]; }
		if (kind == "value") { tw._fromValue = Convert.ToSingle(d["from"]); tw._toValue = Convert.ToSingle(d["to"]); }
	}

	public void Update()
	{
		_elapsed += Time.deltaTime;
		float p = _duration <= 0 ? 1 : Mathf.Clamp01(_elapsed / _duration);
		float e = Ease(p);
		Transform t = transform;
		if (_kind == "move") t.position = _from + (_to - _from) * e;
		if (_kind == "scale") t.localScale = _from + (_to - _from) * e;
		if (_kind == "rotate") t.eulerAngles = new Vector3(Angle(_from.x, _to.x, e), Angle(_from.y, _to.y, e), Angle(_from.z, _to.z, e));
		if (_kind == "value") Target("onUpdate").SendMessage((string)_args["onUpdate"], _fromValue + (_toValue - _fromValue) * e);
		if (p < 1) return;
		Destroy(this);
		if (_args.ContainsKey("onComplete")) Target("onComplete").SendMessage((string)_args["onComplete"]);
	}

	GameObject Target(string key) { return _args.TryGetValue(key + "Target", out object o) && o is GameObject go ? go : gameObject; }

	static float Angle(float from, float to, float e)
	{
		float diff = Mathf.Repeat(to - from + 180f, 360f) - 180f;
		return from + diff * e;
	}

	float Ease(float p)
	{
		// Only linear, easeInOutSine and easeOutElastic have their own curves here. Every other
		// ease type the plug-in offers falls back to easeOutExpo.
		string type = _args.TryGetValue("easetype", out object o) ? o.ToString() : "easeOutExpo";
		switch (type) {
			case "linear": return p;
			case "easeInOutSine": return -0.5f * (Mathf.Cos((float)Math.PI * p) - 1f);
			case "easeOutElastic": return p >= 1 ? 1 : (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075) * (2 * Math.PI) / 0.3) + 1);
			default: return p >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
		}
	}
}

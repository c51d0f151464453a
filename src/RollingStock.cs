using System;
using UnityEngine;

// RollingStock. Physical object representing car loads, locomotives, and
// similar "rollers" in a train.

[Serializable]
public class RollingStock
{
	public SegmentPosition _sp;
	public float           _length;

	private bool         _fwd;        // true if oriented with locomotive
	private Train        _parent;

	// the Transform is what we're after; we keep gameObj for the off-chance...

	private GameObject _gameObj;
	private Transform  _transform;

	public RollingStock(string gameObjName, bool fwd, float length)
	{
		// Zero length is allowed; only negative lengths are rejected.
		if(length < 0) throw new Exception("stock connot have negative length");
		if(null == gameObjName) throw new Exception("game object name cannot be null");

		var gameObj = GameObject.Find(gameObjName);

		if(null == gameObj) throw new Exception("cannot find game object \"" + gameObjName + "\"");

		_gameObj   = gameObj;
		_transform = (Transform)gameObj.GetComponent(typeof(Transform));
		_fwd       = fwd;
		_length    = length;
		// A new stock has no segment until setSegPos is called, so interpolate() on it would fail.
		_sp        = new SegmentPosition(null, 0, false);
	}

	// getters & setters

	public virtual SegmentPosition getSegPos()  { return _sp; }
	public virtual bool            isFwd()      { return _fwd; }
	public virtual float           getLength()  { return _length; }
	public virtual float           getHalfLength() { return _length/2; }
	public virtual GameObject      getGameObj() { return _gameObj; }
	public virtual Transform       getTransform() { return _transform; }

	public virtual SegmentPosition setSegPos(SegmentPosition sp) { _sp = sp; return sp; }
	public virtual void            setParent(Train parent)       { _parent = parent; }
}

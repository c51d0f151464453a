/*
 * Describes one billboard through expression strings for prefab, position, rotation and roll
 * duration, re-evaluated on every property read against the shared Billboards variables. init must
 * run before any property read, because it stores the Billboards instance the expressions resolve
 * against; it also initialises every schedule entry. updateActiveEntry picks the first enabled
 * entry in list order and reports whether that choice changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Billboard
{
    
    
    public string name;
    public string prefab;
    public IList<string> position;
    public IList<string> rotation;
    public string rollDuration;
    public IList<BillboardScheduleEntry> schedule;
    public Billboards bbs;
    public BillboardScheduleEntry activeEntry;
    public BillboardCtrl controller;
    /// <summary>
    /// The name passed in, such as "sign1.prefab", is what the log shows if evaluation fails.
    /// </summary>
    public virtual string prefabStr{get{
		BB_StringExpression e = new BB_StringExpression(bbs, prefab, name+".prefab");
		object v = e.evaluate("");
		// Non-string results, such as numbers, are converted to text so the cast below succeeds.
		if (!(v is string)) v = Convert.ToString(v);
		return (string)v;
	}}
 
	    
    public virtual Vector3 positionVec{get{
		return BB_Utils.Vector3fromEnumerableEval(position, bbs, name+".position");
	}}
 
	    
    public virtual Vector3 rotationVec{get{
		return BB_Utils.Vector3fromEnumerableEval(rotation, bbs, name+".rotation");
	}}
 
	    
    public virtual float rollDurationVal{get{
		BB_FloatExpression e = new BB_FloatExpression(bbs, rollDuration, name+".rollDuration");
		return (float)e.evaluate(0.0f);
	}}
 
	    
    
	    
    public virtual void  init  ( Billboards bbs ){
		this.bbs = bbs;
		activeEntry = null;
		controller = null;
		foreach (BillboardScheduleEntry sch in schedule) {
			sch.init(bbs);
			}
	}
    
    /// <summary>
    /// Earlier entries take precedence. If entry A is disabled and B and C are enabled, B becomes
    /// active, and true is returned only if B was not already active.
    /// </summary>
    public virtual bool  updateActiveEntry  (){
		BillboardScheduleEntry orig = activeEntry;
		foreach (BillboardScheduleEntry sch in schedule)
		{
			if (sch.isEnabled)
			{
				activeEntry = sch;
				return activeEntry != orig;
			}
		}
		// With no enabled entry the active entry is cleared, and true is returned only if one was
		// set before.
		activeEntry = null;
		return activeEntry != orig;
	}
}

/*
 * One scheduled texture display for a billboard, holding expression strings for filename, enabled
 * condition, per-row durations and column index, each evaluated on every property read. init
 * stores the Billboards instance and looks up the texture by evaluated filename.
 * Billboards.textureDict must therefore be filled before init runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BillboardScheduleEntry
{
    public string filename;
    public string enabled;
    public IList<string> yDurations;
    public string xIndex;
    public Billboards bbs;
    public BillboardTexture texture;
    public virtual string filenameStr{get{
		BB_StringExpression e = new BB_StringExpression(bbs, filename, filename);
		object v = e.evaluate("");
		if (!(v is string)) v = Convert.ToString(v);
		return (string)v;
	}}
 
	    
    public virtual bool isEnabled{get{
		BB_BooleanExpression e = new BB_BooleanExpression(bbs, enabled, "["+filenameStr+"].enabled");
		return (bool)e.evaluate(false);
	}}
 
	    
    public virtual float[] yDurationsVec{get{
		return BB_Utils.FloatArrayfromListEval(yDurations, bbs, "["+filenameStr+"].yDurations");
	}}
 
	    
    public virtual int xIndexVal{get{
		BB_IntExpression e = new BB_IntExpression(bbs, xIndex, "["+filenameStr+"].xIndex");
		return (int)e.evaluate(0);
	}}
 
	    
    public virtual void  init  ( Billboards bbs ){
		this.bbs = bbs;
		try {
			texture = bbs.textureDict[filenameStr];
		} catch (System.Collections.Generic.KeyNotFoundException) {
			// An unknown filename is turned into an exception that names it.
			throw new Exception("texture not defined: "+filenameStr);
		}
	}
}

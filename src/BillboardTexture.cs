/*
 * Describes one texture through expression strings for its filename, grid regions and compression
 * flags, evaluated against the Billboards variables on each read. init only stores the Billboards
 * instance that these properties need. loadTex2D decodes image bytes into a new Texture2D and
 * compresses it when the compress expression yields true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BillboardTexture
{
    public string filename;
    public IList<string> regions;
    public string compress;
    public string compressHq;
    public Billboards bbs;
    public Texture2D tex2D;
    public virtual string filenameStr{get{
		BB_StringExpression e = new BB_StringExpression(bbs, filename, filename);
		object v = e.evaluate("");
		if (!(v is string)) v = Convert.ToString(v);
		return (string)v;
	}}
 
	    
    public virtual int[] regionsVec{get{
		return BB_Utils.IntArrayfromListEval(regions, bbs, "["+filenameStr+"].regions");
	}}
 
	    
    public virtual bool isCompressed{get{
		BB_BooleanExpression e = new BB_BooleanExpression(bbs, compress, "["+filenameStr+"].compress");
		return (bool)e.evaluate(false);
	}}
 
	    
    public virtual bool isCompressedHq{get{
		BB_BooleanExpression e = new BB_BooleanExpression(bbs, compressHq, "["+filenameStr+"].compressHq");
		return (bool)e.evaluate(false);
	}}
 
	    
    
    
    public virtual void  init  ( Billboards bbs ){
		this.bbs = bbs;
	}
    
    public virtual void  loadTex2D  ( byte[] bytes ){
		// The 4x4 size is only a starting size; LoadImage resizes the texture to the decoded
		// image.
		Texture2D tex2D = new Texture2D(4, 4);
		tex2D.LoadImage(bytes);
		if (isCompressed)
			tex2D.Compress(isCompressedHq);
		this.tex2D = tex2D;
	}
}

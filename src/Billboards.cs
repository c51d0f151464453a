/*
 * Root of the billboard configuration, holding variables, textures and billboards and resolving
 * expression parameters for all of them. init runs in order: variables build their expressions,
 * built-ins are attached, variables are evaluated, textures are indexed by evaluated filename, and
 * then billboards and their schedule entries look textures up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Billboards
{
    public int version;
    public int minTTL;
    public IList<Variable> variables;
    public IList<BillboardTexture> textures;
    public IList<Billboard> billboards;
    public Dictionary<string, object> vars;
    public BuiltinVars builtins;
    public Dictionary<string, BillboardTexture> textureDict;
    public virtual void  init  ( BuiltinVars builtins ){
		vars = new Dictionary<string, object>();
		textureDict = new Dictionary<string, BillboardTexture>();
        
		foreach (Variable v in variables) {
			v.init(this);
			}
		this.builtins = builtins;
		assignVars();
		foreach (BillboardTexture tex in textures) {
			tex.init(this);
			// Two textures whose filenames evaluate to the same string are rejected.
			if (textureDict.ContainsKey(tex.filenameStr))
				throw new Exception("texture filename already used: "+tex.filenameStr);
			textureDict[tex.filenameStr] = tex;
		}
		foreach (Billboard bb in billboards) {
			bb.init(this);
			}
	}
    
    public virtual void  assignVars  (){
		vars.Clear();
		builtins.clear();
		foreach (Variable v in variables) {
			// Evaluated in list order, so a variable can only reference variables listed before
			// it. Later ones are still absent after the Clear.
			v.evaluate();
		}
	}
    
    
    /// <summary>
    /// Built-ins win over user variables of the same name. A name found in neither throws.
    /// </summary>
    public virtual void  evalParam  ( string name, NCalc.ParameterArgs args ){
		if (builtins.getters.ContainsKey(name))
			args.Result = builtins.getVar(name);
		else if (vars.ContainsKey(name))
			args.Result = vars[name];
		else
			throw new Exception("unknown variable: "+name);
	}
    public virtual bool  versionLaterThan  ( Billboards other ){
		 // A null other always counts as older.
		 return other == null || version > other.version;
	}

}

/*
 * Extends the base getters with three AlpineTrain names that read members of trainMgr. trainMgr
 * must be assigned before those names are evaluated.
 */
using UnityEngine;

[System.Serializable]
public class BuiltinVarsAT : BuiltinVars
{
    public TrainMgrMain trainMgr;
    
    public override void  init  (){
		base.init();
		getters["AlpineTrain.orcaCaveEnabled"]      = () => trainMgr.orcaCaveEnabled;
		getters["AlpineTrain.yetiCaveEnabled"]      = () => trainMgr.yetiCaveEnabled;
		getters["AlpineTrain.aquaParkEnabled"]      = () => trainMgr.aquaParkEnabled;
	}
    
}

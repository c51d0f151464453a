/*
 * A named variable whose expression resolves parameters and functions the way BB_Expression does.
 * evaluate stores the result in the Billboards vars under its name. Unlike BB_Expression, a
 * failure is rethrown with the variable's name instead of defaulted.
 */
using System;
using NCalc;

[System.Serializable]
public class Variable
{
    public string name;
    public string value;
    private Billboards _bbs;
    private Expression _expr;
    
    public virtual void  init  ( Billboards bbs ){
		_bbs = bbs;
		_expr = new Expression(value);
		_expr.EvaluateParameter += delegate(string name, ParameterArgs args) {
			bbs.evalParam(name, args);
		};
		_expr.EvaluateFunction += BB_Utils.lookupFn;
	}
    
    
    public virtual void  evaluate  (){
		try {
			_bbs.vars[name] = _expr.Evaluate();
		} catch (Exception e) {
			throw new Exception("evaluating variable "+name+": "+e.Message);
		}
	}
}

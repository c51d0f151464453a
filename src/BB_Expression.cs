/*
 * Wraps an NCalc expression whose parameters resolve through the given Billboards and whose
 * function calls go to BB_Utils.lookupFn. evaluate never throws: any exception is logged with the
 * expression's name and the caller's default is returned instead.
 */
using System;
using NCalc;
using UnityEngine;

[System.Serializable]
internal class BB_Expression
{
	private string _name;
	private Expression _expr;
	
	public BB_Expression(Billboards bbs, string expr, string name)
	{
		_expr = new Expression(expr);
		_expr.EvaluateParameter += delegate(string paramName, ParameterArgs args) {
			bbs.evalParam(paramName, args);
		};
		_expr.EvaluateFunction += BB_Utils.lookupFn;
		_name = name;
	}
	
	public virtual string getName()
	{
		return _name;
	}
 
	
	public virtual Expression getExpr()
	{
		return _expr;
	}
 
	
	public virtual object evaluate(object dflt)
	{
		object val = dflt;
		try {
			val = _expr.Evaluate();
		}
		catch (Exception e) {
			Debug.Log("Evaluating expression "+_name+": "+e.Message);
		}
		return val;
	}
}

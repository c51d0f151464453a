/*
 * Evaluates named expressions and coerces each result to a bool, float, int or string, returning a
 * caller-given default and logging the name when the result has another type. The static helpers
 * build one float or int expression per string in a sequence, name it with its index, and evaluate
 * it with a zero default to fill vectors and arrays. lookupFn handles an NCalc custom function,
 * lookup, evaluating its parameters one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
class BB_BooleanExpression : BB_Expression {
	public BB_BooleanExpression (Billboards bbs, string expr, string name) : base(bbs, expr, name) {}
	
	[Boo.Lang.DuckTyped()]
	public override object evaluate (object dflt) {
		// The default is unboxed before the try, so it must already be a boxed bool; only a
		// wrong-typed result is caught and replaced by it.
		var ret = (bool) dflt;
		try {
			ret = (bool) base.evaluate(dflt);
		} catch (System.Exception ex) {
			Debug.Log("Evaluating expression " + this.getName() + ": result not boolean");
		}
		return ret;
	}
}
[System.Serializable]
class BB_FloatExpression : BB_Expression {
	public BB_FloatExpression (Billboards bbs, string expr, string name) : base(bbs, expr, name) {}
	
	[Boo.Lang.DuckTyped()]
	public override object evaluate (object dflt) {
		var ret = (float) dflt;
		try {
			// Convert.ToSingle accepts any convertible numeric result, e.g. a boxed int 3 becomes
			// 3.0f, unlike the plain unboxing casts in the other evaluators.
			ret = System.Convert.ToSingle(base.evaluate(dflt));
		} catch (System.Exception ex) {
			Debug.Log("Evaluating expression " + this.getName() + ": result not float");
		}
		return ret;
	}
}

[System.Serializable]
class BB_IntExpression : BB_Expression {
	public BB_IntExpression (Billboards bbs, string expr, string name) : base(bbs, expr, name) {}
	
	[Boo.Lang.DuckTyped()]
	public override object evaluate (object dflt) {
		var ret = (int) dflt;
		try {
			// A direct unbox succeeds only for a boxed int; a result such as a boxed double 3.0
			// falls to the catch and the default is returned.
			ret = (int) base.evaluate(dflt);
		} catch (System.Exception ex) {
			Debug.Log("Evaluating expression " + this.getName() + ": result not int");
		}
		return ret;
	}
}
				
[System.Serializable]
class BB_StringExpression : BB_Expression {
	public BB_StringExpression (Billboards bbs, string expr, string name) : base(bbs, expr, name) {}
	
	[Boo.Lang.DuckTyped()]
	public override object evaluate (object dflt) {
		string ret = (string) dflt;
		try {
			ret = (string) base.evaluate(dflt);
		} catch (System.Exception ex) {
			Debug.Log("Evaluating expression " + this.getName() + ": result not string");

		}
		return ret;
	}
}
				
// Utility functions: convert enums, lists, etc. into usuable classes
[System.Serializable]
class BB_Utils {
	/// <summary>
	/// Components are filled in sequence order; a sequence shorter than three leaves the remaining
	/// components at zero.
	/// </summary>
	public static Vector3 Vector3fromEnumerable (IEnumerable<float> E) {
		Vector3 v = new Vector3();
		int i = 0;
		foreach (var x in E) {
			v[i] = x;
			i++;
		}
		return v;
	}
	public static Vector2 Vector2fromEnumerable (IEnumerable<float> E) {
		Vector2 v = new Vector2();
		int i = 0;
		foreach (var x in E) {
			v[i] = x;
			i++;
		}
		return v;
	}
	
	
	public static Vector3 Vector3fromEnumerableEval (IEnumerable<string> E, Billboards bbs, string name) {
		Vector3 v = new Vector3();
		int i = 0;
		foreach (var s in E) {
			// Each element gets its own name, e.g. "pos[1]", so a logged failure points at that
			// element, which then evaluates to 0.
			var bfe = new BB_FloatExpression(bbs, s, name + "[" + i + "]");
			v[i] = (float) bfe.evaluate(0f);
			i++;
		}
		return v;
	}
	public static Vector2 Vector2fromEnumerableEval (IEnumerable<string> E, Billboards bbs, string name) {
		Vector2 v = new Vector2();
		int i = 0;
		foreach (var s in E) {
			var bfe = new BB_FloatExpression(bbs, s, name + "[" + i + "]");
			v[i] = (float) bfe.evaluate(0f);
			i++;
		}
		return v;
	}
	
	public static float[] FloatArrayfromListEval (IList<string> E, Billboards bbs, string name) {
		float[] a = new float[E.Count];
		int i = 0;
		foreach (var s in E) {
			var bfe = new BB_FloatExpression(bbs, s, name + "[" + i + "]");
			a[i] = (float) bfe.evaluate(0f);
			i++;
		}
		return a;		
	}	

	public static int[] IntArrayfromListEval (IList<string> E, Billboards bbs, string name) {
		int[] a = new int[E.Count];
		int i = 0;
		foreach (var s in E) {
			var bfe = new BB_IntExpression(bbs, s, name + "[" + i + "]");
			a[i] = (int) bfe.evaluate(0);
			i++;
		}
		return a;		
	}	
	
	// expression library functions --
	public static void lookupFn(string name, NCalc.FunctionArgs args) {
		// Calls for any other function name return without setting a result.
		if (name == "lookup") {
			string ereport = "bad lookup function syntax: ";
			ereport += "should be lookup(expr, default [, case1, value1] [, case2, value2]...)";
			var np = args.Parameters.Length;
			// Parameters are the test, the default, then case/value pairs, so the count must be
			// even and at least two; lookup(x, 0, 1, 10, 2, 20) has six.
			if (np < 2 || np % 2 != 0) throw new System.Exception (ereport);
			var test = System.Activator.CreateInstance(typeof(object));
			try {
				test = args.Parameters[0].Evaluate();				
			} catch (System.Exception ex) {
				throw new System.Exception ("error evaluating lookup function test expression: " + ex.Message);
			}
			var vcase = System.Activator.CreateInstance(typeof(object));
			// Cases are tried in order only until the first match; with x equal to 2, case 1
			// fails, case 2 matches, and 20 is returned.
			for (var ci = 2; ci < np; ci += 2) {
				try {
					vcase = args.Parameters[ci].Evaluate();				
				} catch (System.Exception ex) {
					throw new System.Exception ("error evaluating lookup function case expression: " + ex.Message);
				}
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(test, vcase)) {
					try {
						args.Result = args.Parameters[ci+1].Evaluate();
					} catch (System.Exception ex) {
						throw new System.Exception ("error evaluating lookup function value expression: " + ex.Message);
					}
					return;
				}
			}	
			// if we fall through to here, that means no case matched
			try {
				// The default is evaluated only when no case matched, e.g. 0 when x is 5.
				args.Result = args.Parameters[1].Evaluate();
			} catch (System.Exception ex) {
				throw new System.Exception ("error evaluating lookup function default expression: " + ex.Message);
			}
		}
	}
}

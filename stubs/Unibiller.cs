// Stand-in for the Unibiller billing plug-in. Nothing is ever paid: Initialise reports SUCCESS,
// restoring answers true, every item has a purchase count of 0 and every purchase fails, unless a
// test's own call marks an item owned, makes the next purchase complete, or makes Initialise fail.
using System;
using System.Collections.Generic;

public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

public class Unibiller
{
	static HashSet<string> _owned = new HashSet<string>();
	static bool _completeNext, _failInitialise;

	public static event Action<UnibillState> onBillerReady;
	public static event Action<string> onPurchaseCancelled, onPurchaseComplete, onPurchaseFailed, onPurchaseRefunded;
	public static event Action<bool> onTransactionsRestored;

	public static void Initialise() { onBillerReady?.Invoke(_failInitialise ? UnibillState.CRITICAL_ERROR : UnibillState.SUCCESS); }
	public static void restoreTransactions() { onTransactionsRestored?.Invoke(true); }
	public static int GetPurchaseCount(string id) { return _owned.Contains(id) ? 1 : 0; }

	public static void initiatePurchase(string id)
	{
		if (!_completeNext) { onPurchaseFailed?.Invoke(id); return; }
		_completeNext = false;
		_owned.Add(id);
		onPurchaseComplete?.Invoke(id);
	}

	// Test calls only.
	public static void TestReset()
	{
		_owned.Clear(); _completeNext = _failInitialise = false;
		onBillerReady = null; onPurchaseCancelled = onPurchaseComplete = onPurchaseFailed = onPurchaseRefunded = null; onTransactionsRestored = null;
	}
	public static void TestMarkOwned(string id) { _owned.Add(id); }
	public static void TestCompleteNextPurchase() { _completeNext = true; }
	public static void TestFailInitialise() { _failInitialise = true; }
}

/*
 * Wraps Unibill purchasing for Unity coroutines. initIAP must run first: it subscribes the
 * callbacks, waits for the biller, and restores earlier purchases until a restore succeeds. The
 * callbacks only set flags, which the waiting coroutines poll. purchase starts a transaction and
 * waits until a callback sets its result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class IAP_Mgr : MonoBehaviour {
	public bool purchased;	// value is valid after purchase() is called, untill you call it again
	public bool makingIAP;
	private bool _unibillerOK;
	private bool _onBillerReadyRcvd;
	private bool _onTransRestoredRcvd;
	private iapResult _result;
	private bool _transRestored;
	private bool _showQuitDialog;
	
	public virtual  void onBillerReady(UnibillState state)
	{
		_onBillerReadyRcvd = true;
		// SUCCESS_WITH_ERRORS still counts as usable.
		this._unibillerOK = state == UnibillState.SUCCESS || state == UnibillState.SUCCESS_WITH_ERRORS;
	}
	
	public virtual  bool isOK()
	{
		return _unibillerOK;
	}
	
	public virtual  iapResult getResult()
	{
		return _result;
	}
	
	public virtual  IEnumerator initIAP()
	{
		makingIAP = false;
		_unibillerOK = false;
		_onBillerReadyRcvd = false;
		_onTransRestoredRcvd = false;
		_showQuitDialog = false;
		Unibiller.onBillerReady += new Action<UnibillState>(this.onBillerReady);
		Unibiller.onPurchaseCancelled += delegate {
			onPurchaseCancelled();
		}
		;
		Unibiller.onPurchaseComplete += delegate {
			onPurchaseComplete();
		}
		;
		Unibiller.onPurchaseFailed += delegate {
			onPurchaseFailed();
		}
		;
		Unibiller.onPurchaseRefunded += delegate {
			onPurchaseRefunded();
		}
		;
		Unibiller.onTransactionsRestored += new Action<bool>(this.onTransactionsRestored);
		int i = 0;
		Unibiller.Initialise();
		// Polls once a second for at most ten tries; on timeout _unibillerOK is still false, so
		// the quit branch runs.
		while(!_onBillerReadyRcvd && i < 10)
		{
			yield return new WaitForSeconds(1f);
			++i;
		}
		// The coroutine never finishes here; it yields every frame while OnGUI shows a quit
		// button.
		if(!_unibillerOK)
		{
			_showQuitDialog = true;
			while(true)
			{
				yield return null;
			}
		}
		string key = "iapRestored";
		// The key is written only after a successful restore, so a failed or timed-out restore is
		// tried again on the next call.
		if(!PlayerPrefs.HasKey(key))
		{
			i = 0;
			_transRestored = false;
			Unibiller.restoreTransactions();
			while(!_onTransRestoredRcvd && i < 10)
			{
				yield return new WaitForSeconds(1f);
				++i;
			}
			if(_transRestored)
				PlayerPrefs.SetInt(key, 1);
			string eventName = "IAP/Restore";
			Hash eventParams = new Hash();
			eventParams.Add("success", _transRestored.ToString());
			AppAnalytics.logEvent(eventName, eventParams);
		}
		yield break;
	}
	
	public virtual  void OnGUI()
	{
		// The low depth draws this button above other OnGUI content.
		GUI.depth = -2000;
		if(_showQuitDialog)
		{
			GUIStyle btnStyle = GUI.skin.GetStyle("Button");
			if(GUI.Button(new Rect(((float)Screen.width) * 0.3f, ((float)Screen.height) * 0.4f, ((float)Screen.width) * 0.4f, ((float)Screen.height) * 0.2f), "Google Account Login Error!\n\nQuit", btnStyle))
			{
				Application.Quit();
			}
		}
	}
	
	public virtual  bool isPurchased(string id)
	{
		bool result = _unibillerOK;
		if(result)
		{
			result = Unibiller.GetPurchaseCount(id) > 0;
		}
		return result;
	}
	
	public virtual  IEnumerator purchase(string id)
	{
		purchased = false;
		_result = iapResult.NONE;
		// An unavailable biller or an item already owned fails at once, so the wait loop below is
		// skipped.
		if(!_unibillerOK || Unibiller.GetPurchaseCount(id) > 0)
		_result = iapResult.FAILED; else
		try
		{
			Unibiller.initiatePurchase(id);
		}
		catch(Exception)
		{
			_result = iapResult.FAILED;
		}
		// There is no timeout: the loop waits frame by frame until a purchase callback sets the
		// result.
		while(_result == iapResult.NONE)
		{
			yield return null;
		}
		purchased = _result == iapResult.COMPLETE;
		yield break;
	}
	
	public virtual  void onPurchaseCancelled()
	{
		_result = iapResult.CANCELLED;
	}
	
	public virtual  void onPurchaseComplete()
	{
		_result = iapResult.COMPLETE;
	}
	
	public virtual  void onPurchaseFailed()
	{
		_result = iapResult.FAILED;
	}
	
	public virtual  void onPurchaseRefunded()
	{
		_result = iapResult.REFUNDED;
	}
	
	public virtual  void onTransactionsRestored(bool success)
	{
		_onTransRestoredRcvd = true;
		this._transRestored = success;
	}
}

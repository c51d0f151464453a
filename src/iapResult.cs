/*
 * Possible values of iapResult; NONE is zero and so the default.
 */
using UnityEngine;

[System.Serializable]
public enum iapResult
{
	NONE,
	CANCELLED,
	COMPLETE,
	FAILED,
	REFUNDED
}

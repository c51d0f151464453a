/*
 * Store identifiers; GooglePlay is zero and so the default value.
 */
using UnityEngine;

[System.Serializable]
public enum storeName
{
	GooglePlay,
	Amazon
}

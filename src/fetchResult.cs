/*
 * Holds an arbitrary object together with a WWW request in one value.
 */
using System;
using UnityEngine;

[System.Serializable]
public class fetchResult
{
	public object obj;
	public WWW www;
}

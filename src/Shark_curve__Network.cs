/*
 * Serializable AlpineTrainNetwork subclass adding nothing beyond an empty public constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class Shark_curve__Network : AlpineTrainNetwork 
{
	public Shark_curve__Network()
	{
	}
}

/*
 * Declares a serializable AlpineTrainNetwork subclass that adds no state or behavior of its own.
 */
using UnityEngine;
using System;
[Serializable]
public class Manta_curve__Network : AlpineTrainNetwork {
	public Manta_curve__Network(){
	}
}

/*
 * Declares another serializable AlpineTrainNetwork subclass that adds no members and only inherits
 * behavior.
 */
using UnityEngine;
using System;
[Serializable]
public class Penguin_Curves__Network : AlpineTrainNetwork {
	public Penguin_Curves__Network(){
	}
}

using System;
using UnityEngine;

/// <summary>
/// Shark curve B.
/// </summary>
[Serializable]
public class Shark_curve_B__Network : AlpineTrainNetwork {

	/// <summary>
	/// Initializes a new instance of the <see cref="Shark_curve_B__Network"/> class.
	/// </summary>
	public Shark_curve_B__Network() {
	}
}

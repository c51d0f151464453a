/// <summary>
/// Clamps a double to [xMin, xMax]; if xMin exceeds xMax, returns xMin.
/// </summary>
[System.Serializable]
public class TrainLibUtils {
	public TrainLibUtils() {
	}

	public static double clampDouble(double x, double xMin, double xMax) {
		return x >= xMin ? (x <= xMax ? x : xMax) : xMin;
	}
}

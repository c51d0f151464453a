/// <summary>
/// Reports true on the call where a vehicle, moving in the trigger's direction on the trigger's
/// segment, first reaches or passes the trigger position, e.g. an up trigger at 5 fires when the
/// vehicle goes from 4 to 6 but not again at 7.
/// </summary>
[System.Serializable]
public class TrackTrigger {
	private SegmentPosition _trackPos;
	private RollingStock _vehicle;
	private float _lastDist;

	public TrackTrigger(SegmentPosition trackPos, RollingStock vehicle) {
		_trackPos = trackPos;
		_vehicle = vehicle;
		setLastDistDefault();
	}

	public virtual bool evalTrigger() {
		bool result = false;

		SegmentPosition vehPos = _vehicle.getSegPos();
		float vehDist = vehPos.position;
		float trigDist = _trackPos.position;

		if (vehPos.segment == _trackPos.segment) {
			if (vehPos.up == _trackPos.up) {
				if (_trackPos.up) {
					if (vehDist >= trigDist && _lastDist < trigDist) 
						result = true;
				} else if (vehDist <= trigDist && _lastDist > trigDist)
					result = true;
			}
			_lastDist = vehDist;
		} else
			setLastDistDefault();

		return result;
	}

	private void setLastDistDefault() {
		// Sentinels just outside the segment, so a vehicle arriving fresh counts as approaching
		// from before the trigger.
		_lastDist = _trackPos.up ? -1 : _trackPos.segment.getLength() + 1;
	}
}

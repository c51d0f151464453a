/*
 * Each frame, checks a fixed list of track triggers held by TrainMgrMain and posts a named
 * notification through NotificationCenter for each trigger whose evalTrigger returns true. Other
 * scripts subscribe by those names, such as the seal scripts listening for EnteringCave2 and
 * ExitingCave2. The checks are independent of each other, so several notifications can be posted
 * in one frame.
 */
using UnityEngine;

public class PositionDirectionScript : MonoBehaviour
{
	
	public void Update () {

		// Fetched every frame but used only by the Q-key log below.
		SegmentPosition p = TrainMgrMain.train.getLeadVehicle().getSegPos();
			
		// Each trigger is evaluated once per frame, and the order of these checks sets the order
		// in which listeners receive notifications within a frame.
		if(TrainMgrMain.intoCave1.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringCave1");
		if(TrainMgrMain.outOfCave1.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingCave1");
		
		if(TrainMgrMain.intoCave2.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringCave2");
		if(TrainMgrMain.outOfCave2.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingCave2");
		// Two separate triggers, A and B, post the same ApproachingCave2 name, so listeners cannot
		// tell which one was hit.
		if(TrainMgrMain.cave2ApproachA.evalTrigger()){
			NotificationCenter.DefaultCenter().PostNotification(this, "ApproachingCave2");
		}	
		if(TrainMgrMain.cave2ApproachB.evalTrigger()){
			NotificationCenter.DefaultCenter().PostNotification(this, "ApproachingCave2");
		}
		// Likewise both away triggers post the same AwayFromCave2 name.
		if(TrainMgrMain.cave2AwayA.evalTrigger()){
			NotificationCenter.DefaultCenter().PostNotification(this, "AwayFromCave2");
		}	
		if(TrainMgrMain.cave2AwayB.evalTrigger()){
			NotificationCenter.DefaultCenter().PostNotification(this, "AwayFromCave2");
		}	 
		if(TrainMgrMain.cave2Cam6InA.evalTrigger()){
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringCave2BranchA");
		} 
		if(TrainMgrMain.cave2Cam6OutA.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingCave2BranchA");
		if(TrainMgrMain.cave2Cam6InB.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringCave2BranchB");
		if(TrainMgrMain.cave2Cam6OutB.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingCave2BranchB");
		if(TrainMgrMain.cave2Cam10InA.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringCave2MainA");
		if(TrainMgrMain.cave2Cam10OutA.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingCave2MainA");
		
		if(TrainMgrMain.cave2Cam10InB.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringCave2MainB");
		if(TrainMgrMain.cave2Cam10OutB.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingCave2MainB");
		
		// Holding Q logs the lead vehicle's position on every frame the key is down, since GetKey
		// stays true while it is held.
		if(Input.GetKey(KeyCode.Q))
			Debug.Log("Train is at pos  " + p.position + " on " + p + " up = " + p.up);
		if(TrainMgrMain.intoAqua.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringAquaTunnel");
		if(TrainMgrMain.outOfAqua.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingAquaTunnel");
		if(TrainMgrMain.enteringAquaTrack.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringAquaTrack");
		if(TrainMgrMain.leavingAquaTrack.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "LeavingAquaTrack");
		if(TrainMgrMain.intoCrystal.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringCrystalCave");
		if(TrainMgrMain.outOfCrystal.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingCrystalCave");
		if(TrainMgrMain.enterAquaCam15.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringAquaCam15");
		if(TrainMgrMain.exitAquaCam15.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingAquaCam15");
		if(TrainMgrMain.enterAquaCam16.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "EnteringAquaCam16");
		if(TrainMgrMain.exitAquaCam16.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "ExitingAquaCam16");
		// The underwater noise start and stop are tied to the tube approach and exit triggers, not
		// to the aqua tunnel entry and exit triggers.
		if(TrainMgrMain.approachingTubes.evalTrigger())
			NotificationCenter.DefaultCenter().PostNotification(this, "UnderWaterNoiseStart");
		if(TrainMgrMain.leavingTubes.evalTrigger())		
			NotificationCenter.DefaultCenter().PostNotification(this, "UnderWaterNoiseStop");		
	}
}

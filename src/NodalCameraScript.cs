/*
 * Moves the camera between fixed mount points when TrainMgrMain's static triggers fire. It
 * reparents the camera to the chosen nodalCamera entry and zeroes its local pose, then turns it
 * toward camLookAtTarget each frame. All triggers are checked every frame in order, so when
 * several fire together the last match wins.
 */
using UnityEngine;

[System.Serializable]
public class NodalCameraScript : MonoBehaviour 
{
		public Transform camLookAtTarget;
		public Transform[] nodalCamera;
		public Transform cameraTransform; 
		public int nodalCameraIndex;
		
		public virtual void Update () 
		{
				if (TrainMgrMain.NodalCam1Up.evalTrigger() || TrainMgrMain.NodalCam1Down.evalTrigger())
						changeCamera(0);
				if (TrainMgrMain.NodalCam1DownA.evalTrigger())
						changeCamera(0);
				if (TrainMgrMain.NodalCam2Down.evalTrigger() || TrainMgrMain.NodalCam2UpA.evalTrigger())
						changeCamera(1);
				if (TrainMgrMain.NodalCam2UpB.evalTrigger())
						changeCamera(1);
				if (TrainMgrMain.NodalCam4Up.evalTrigger() || TrainMgrMain.NodalCam4Down.evalTrigger())
						changeCamera(3);
				if (TrainMgrMain.NodalCam5Up.evalTrigger() || TrainMgrMain.NodalCam5Down.evalTrigger())
						changeCamera(4);
				if (TrainMgrMain.NodalCam6Up.evalTrigger() || TrainMgrMain.NodalCam6Down.evalTrigger())
						changeCamera(5);
				if (TrainMgrMain.NodalCam7Up.evalTrigger() || TrainMgrMain.NodalCam7Down.evalTrigger())
						changeCamera(6);
				if (TrainMgrMain.NodalCam8Up.evalTrigger() || TrainMgrMain.NodalCam8DownB.evalTrigger())  
						changeCamera(7);
				if (TrainMgrMain.NodalCam9Up.evalTrigger())
						changeCamera(8);
				
				// With index 15 the camera keeps the mount's own orientation; no trigger in Update
				// selects 15.
				if (nodalCameraIndex!=15)
					transform.LookAt( camLookAtTarget );
		}
		
		/// <summary>
		/// cam must be a valid index into nodalCamera; afterwards the camera sits exactly at the
		/// mount's origin with the mount's rotation.
		/// </summary>
		public virtual void changeCamera( int cam ) 
		{
				nodalCameraIndex = cam;
				transform.parent = null;
				transform.parent = nodalCamera[cam].transform;
				transform.localPosition = new Vector3(0,0,0);	
				transform.localRotation = Quaternion.identity;
		}
}

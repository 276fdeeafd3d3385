/*
 * A static int holds the camera state, cast from CAMERASTATE.
 */
using UnityEngine;

public class CameraOverView : MonoBehaviour {

	public enum CAMERASTATE { VIDEOPLAY, PAINT, CEMENT, OVERVIEW }

	public static int cameraState;
}

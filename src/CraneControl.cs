/*
 * Holds one static int, beamNumberOut, readable without an instance.
 */
using UnityEngine;

public class CraneControl : MonoBehaviour {

	public static int beamNumberOut;
}

/*
 * Awake sets this renderer's material to opaque black, and Start then tweens its alpha to zero
 * over one second.
 */
using UnityEngine;

public class ChangeCameraLight : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{

		gameObject.renderer.material.color = new Color(0f,0f,0f,1f);
	}

	void Start()
	{
		ChangeSceneLightOn();
	}
	
	void ChangeSceneLightOn ()
	{
		iTween.ColorTo(gameObject, iTween.Hash("alpha",0f,"time",1f,"easytype", iTween.EaseType.linear));
	}
}

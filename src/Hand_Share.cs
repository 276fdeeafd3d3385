/*
 * Drives a tutorial hand whose behaviour depends on CameraOverView.cameraState and on words in
 * this object's name. Outside paint state, Start schedules a timed script: scale in, start and
 * move the hand, show a tap particle or a trail, scale out, and destroy the root after
 * destroyTime. In paint state, or for the Cement_shuini_hand_an object, the hand only scales in
 * and plays its animation, and HandAnimationEnd scales it out and destroys it. Update removes the
 * hand once the camera reaches overview and hides the mesh while scale_CTR is below canSeeScale.
 */
using UnityEngine;

public class Hand_Share : MonoBehaviour {

	public Animator hand;
	public GameObject rootObj;
	public Transform target;
	public Transform handMain;
	public Renderer handMesh;
	public Transform handTarget;
	public Transform handTarget2;
	public TrailRenderer handPath;
	public ParticleSystem tapParticle;
	public Transform scale_CTR;


	public float startScale;
	public float canSeeScale;
	public float MoveScale;
	public float moveTime;
	public float scaleTime = 0.5f;
	public float scaleOutTime = 4f;
	public float destroyTime = 5.5f;

	public float startRenderPathTime = 2.6f;
	public float stopRenderPathTime = 3.5f;

	// Use this for initialization
	void Start () {

		scale_CTR.localScale = Vector3.zero;

		// In video play a drag hand aims at the RoofHandTargetPosition object, shifted by (2.5,
		// -4, 0) once CraneControl.beamNumberOut reaches 5.
		if((CameraOverView.cameraState == (int)CameraOverView.CAMERASTATE.VIDEOPLAY) && gameObject.name.Contains("drag"))
		{
			if(CraneControl.beamNumberOut < 5)
			{
				target.position = GameObject.Find("RoofHandTargetPosition").transform.position;
			}
			else
			{
				target.position = GameObject.Find("RoofHandTargetPosition").transform.position + new Vector3(2.5f,-4f,0f);
			}
		}


		if (CameraOverView.cameraState != (int)CameraOverView.CAMERASTATE.PAINT) {

			if (gameObject.name.Contains ("Cement_shuini_hand_an")) {
				Invoke("PaintScaleIn",1f);
			
			}


			else {
						// With the defaults the timeline runs as follows: scale in at 1 s, whose
						// own calls run HandStart at 1.5 s and MoveHand at 2.5 s; trail or tap at
						// 2.6 s; HandStart and MoveHand again at 3 s; stop at 3.5 s; scale out at
						// 4 s, with HandEnd at 4.5 s; and the root destroyed at 5.5 s.
						Invoke ("ScaleIn", 1f);
						Invoke ("MoveHand", 3f);
						Invoke ("HandStart", 3f);
						Invoke ("StartRenderPath", startRenderPathTime);
						Invoke ("ScaleOut", scaleOutTime);
				Invoke ("StopRenderPath", stopRenderPathTime);
						Destroy (transform.root.gameObject, destroyTime);
					}
						} else {
						Invoke ("PaintScaleIn", 1f);
				
		}
		
	}

	void HandAnimationEnd()
	{
		PaintScaleOut ();
	}
	void StopPaintTrailRender ()
	{
		StopRenderPath();
	}

	void StartTrailRender ()
	{
		StartRenderPath();
	}

	void TurnOnAnimator() {
				hand.Play ("Animation");
		}

	void TurnOffAnimator() {
				
				Destroy(gameObject,1f);
		}

	void PaintScaleIn()
	{
		iTween.ScaleTo(scale_CTR.gameObject, iTween.Hash("scale",new Vector3(MoveScale,MoveScale,MoveScale),
			                                               "time",scaleTime, "easetype", iTween.EaseType.easeOutBack,
			               "oncomplete","TurnOnAnimator",
			               "oncompletetarget",this.gameObject));

	}

	void PaintScaleOut()
	{
		iTween.ScaleTo(scale_CTR.gameObject, iTween.Hash("scale",Vector3.zero,
		                                                 "time",scaleTime, "easetype", iTween.EaseType.easeInBack,
		                                                 "oncomplete","TurnOffAnimator",
		                                                 "oncompletetarget",this.gameObject));	
	}

	/// <summary>
	/// Stops the particles and the trail at once, scales out, and destroys the whole root one
	/// second later.
	/// </summary>
	void DestryThis()
	{
		if(tapParticle != null)
		{
			tapParticle.enableEmission = false;
		}

		if(handPath != null)
		{
			handPath.enabled = false;
		}

		ScaleOut ();
		Destroy (transform.root.gameObject, 1f);

	}
	// Update is called once per frame
	void Update () {

		if(CameraOverView.cameraState == (int)CameraOverView.CAMERASTATE.OVERVIEW)
		{
			Destroy (gameObject);
		}

		// canSeeScale sets how far scale_CTR must grow before the hand is drawn.
		if(scale_CTR.localScale.x < canSeeScale)
		{
			handMesh.renderer.enabled = false;
		}

		else 
		{
			handMesh.renderer.enabled = true;
		}
	}

	void StartRenderPath()
	{
		// A name containing "tap" selects the tap particle, and any other hand draws a trail
		// instead.
		if (gameObject.name.Contains ("tap")) {
						tapParticle.Play();
				} else {
						handPath.enabled = true;
				}
		
	}

	void StopRenderPath()
	{
		if (gameObject.name.Contains ("tap")) {

				tapParticle.Stop ();

		} else {
			handPath.enabled = false;

		}
	}
	

	
	void HandStart ()
	{
		hand.Play ("Start");
	}

	void HandEnd ()
	{
		hand.Play ("End");
	}

	void ScaleIn()
	{

		iTween.ScaleTo(scale_CTR.gameObject, iTween.Hash("scale",new Vector3(MoveScale,MoveScale,MoveScale),
		                                            "easetype", iTween.EaseType.easeOutBack,
		                                            "time",scaleTime));

		Invoke("HandStart",0.5f);
		Invoke("MoveHand",1.5f);
	}

	void ScaleOut()
	{

		iTween.ScaleTo(scale_CTR.gameObject, iTween.Hash("scale",Vector3.zero,
		                                             "easetype", iTween.EaseType.easeInBack,
		                                             "time",scaleTime));



		Invoke("HandEnd",0.5f);
	}

	void MoveHand ()
	{
		// A drag hand in cement state swings target2, then target, then target2; each leg is a
		// two-second linear move started about 2.1 s after the previous one, so the legs follow
		// without overlapping. Other hands take a single move to handTarget over moveTime.
		if((CameraOverView.cameraState == (int)CameraOverView.CAMERASTATE.CEMENT) && gameObject.name.Contains("drag"))
		{
			
			Invoke("MoveToTarget2",0.1f);
			Invoke("MoveToTarget3",2.1f);
			Invoke("MoveToTarget4",4.2f);

		}

		else
		{
		iTween.MoveTo(handMain.gameObject, handTarget.position, moveTime);
		}
	}


	void MoveToTarget2 (){
		iTween.MoveTo(handMain.gameObject, iTween.Hash("position",handTarget2.position,
		                                               "easetype",iTween.EaseType.linear,
		                                               "time", 2));
	}

	void MoveToTarget3 (){
		iTween.MoveTo(handMain.gameObject, iTween.Hash("position",handTarget.position,
		                                               "easetype",iTween.EaseType.linear,
		                                               "time", 2));
	}

	void MoveToTarget4 (){
		iTween.MoveTo(handMain.gameObject, iTween.Hash("position",handTarget2.position,
		                                               "easetype",iTween.EaseType.linear,
		                                               "time", 2));
	}
	
	
}

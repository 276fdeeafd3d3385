/*
 * Runs the credits screen: a camera fly-in, a credits roll that scrolls by itself and can be
 * dragged and flung, and a fly-back. Update raycasts mouse clicks and acts on the collider name.
 * The credits button fades itself out and calls Trans, whose two-second camera tweens end in
 * SetTrue, which spawns the roll and fades the back button in. The back button calls TransBack,
 * which tweens the camera home, fades the credits button back in and destroys the roll.
 * movetocredits blocks both moves while the fly-in runs, and autoMovekey switches the roll between
 * drifting and manual control.
 */
using System;
using UnityEngine;

public class Credits : MonoBehaviour
{

	public Transform target;
	public GameObject cam;
	public GameObject credits;
	public GameObject overbtn;
	public GameObject shelter;
	bool canmove = false;
	bool movetocredits = false;
	RaycastHit hit = new RaycastHit ();
	public GameObject btnCredits;
	float btnAlpha = 0f;
	public float fadeTime = 0.1f;

	Vector2 iphone5Size = new Vector2(16f,9f);
	Vector2 iphone4Size = new Vector2(3f,2f);
	Vector2 ipadSize = new Vector2(4f,3f);

	Vector3 camposition =Vector3.zero;
	Vector3 camrotation =new Vector3(0f, 180f, 0f);

	public Transform targetCredit;
	public Transform targetParent;
	/// <summary>
	/// Y of the roll as recorded in the previous LateUpdate, so Update can measure how far a drag
	/// moved it this frame.
	/// </summary>
	float lateY;
	float keyUpSpeed;
	private float normalSpeed = 0.15f;
	float updateSpeed;
	/// <summary>
	/// While true, AutoMove drifts the roll upward at normalSpeed each frame; it is cleared during
	/// a drag and stays cleared until a fling settles.
	/// </summary>
	bool autoMovekey;
	float delayTime;
	public Transform targetEndPOS;
	public Transform TargetStartPOS;

	Ray ray;

	public Collider backgroundCollider;

	public Transform creditInstancePOS;

	public GameObject rate;

	// Use this for initialization
	void Start ()
	{
		btnCredits.SetActive(true);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	void CleanMemory()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	void Update ()
	{
		if(targetCredit != null)
		AutoMove();

		if (Input.GetKeyDown (KeyCode.Mouse0)) {
			if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit,100.0f)) {

				// Pressing on the roll moves the drag handle to the hit point and parents the roll
				// under it, so moving the handle carries the roll along.
				if(hit.collider.name == "LB_CREDITS_01")
				{
					 targetParent.position = hit.point;
					 targetCredit.parent = targetParent;
				}


				if (hit.collider.name == "Credits_BackButton") {
					autoMovekey = false;
					Camera.main.audio.Play();
					TransBack ();
					// The delayed destroy makes targetCredit null, which halts every guarded
					// per-frame credits step; memory cleanup is scheduled after it.
					Destroy(targetCredit.gameObject, 1f);
					Invoke("CleanMemory",2f);
				}

				if (hit.collider.name == "L02_CreditsButton") 
				{
					Camera.main.audio.Play();
					BtnFadeOut ();
					Trans ();
					rate.SetActive(false);
				}
			}
		}


		if (Input.GetKey (KeyCode.Mouse0))
		{
			if(targetCredit  != null)
			{
				autoMovekey = false;
				ray  = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast(ray, out hit)) {
																	
					if(hit.collider.name == "LB_CREDITS_01")
					{
						
						// Only Y follows the pointer, so the roll drags vertically.
						targetParent.position = new Vector3(targetParent.position.x, hit.point.y, targetParent.position.z);
					}
				}

				// Fling speed is 800 × (Y now − Y last frame) × deltaTime; for example, a rise of
				// 0.01 at deltaTime 0.02 gives 0.16.
				keyUpSpeed = 800 * (targetCredit.position.y  - lateY)* Time.deltaTime;
			}
		}

		if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			if(targetCredit != null)
			{

				targetCredit.parent = transform;

				// On release the roll returns under this object, and the fling speed, clamped to
				// ±5, eases toward normalSpeed; GetSpeedValue moves the roll by each eased value,
				// and Complete turns auto scroll back on.
				keyUpSpeed = Mathf.Clamp(keyUpSpeed,-5f,5f);
				iTween.ValueTo(targetCredit.gameObject, iTween.Hash("from",keyUpSpeed,
			             "to",normalSpeed,
			             "speed",8,
			             "onupdate", "GetSpeedValue",
			             "onupdatetarget",this.gameObject,
			             "oncomplete","Complete",
			             "oncompletetarget",this.gameObject ,
			             "easetype",iTween.EaseType.easeOutQuad ));
			}


		}
	}

	void GetSpeedValue(float speed)
	{
		if (targetCredit != null) {
			targetCredit.transform.Translate (new Vector3 (0, speed * Time.deltaTime, 0));
		}
	}

	void Complete()
	{
		autoMovekey = true;
	}

	void AutoMove()
	{
		if (autoMovekey) {
						
			targetCredit.transform.Translate (new Vector3 (0, normalSpeed * Time.deltaTime, 0));
		}
	}

	void LateUpdate()
	{


		if(targetCredit != null)
		{
			delayTime = Time.deltaTime;
			lateY =  targetCredit.position.y;
			// Wraps the roll so that past the end marker it jumps to the start and below the start
			// it jumps to the end, which makes scrolling loop either way.
			if(targetCredit.position.y > targetEndPOS.position.y)
			{
				targetCredit.position  = TargetStartPOS.position;

			}

			if(targetCredit.position.y < TargetStartPOS.position.y)
			{
				targetCredit.position  = targetEndPOS.position;
			}
		}
	}


	void Trans ()
	{
		// movetocredits stays true until SetTrue runs two seconds later, matching the tween
		// length, so Trans and TransBack ignore clicks in between.
		if (movetocredits == false) {

			LeanTween.move (cam, target.position, 2f).setEase (LeanTweenType.easeInOutCubic);

			LeanTween.rotate (cam, target.rotation.eulerAngles, 2f).setEase (LeanTweenType.easeInOutQuart);


								
			Invoke ("SetTrue", 2f);
			movetocredits = true;

			// Cancels a shelter re-enable still pending from an earlier TransBack, so it cannot
			// switch the shelter on during the fly-in.
			if(IsInvoking("SetBackGroundColliderActive"))
			{
				CancelInvoke("SetBackGroundColliderActive");
			}

			shelter.SetActive(false);

		}

	}

	void TransBack ()
	{
		if (movetocredits == false) {
			BtnFadeOut_BACK ();

			LeanTween.moveLocal (cam, camposition, 2f).setEase (LeanTweenType.easeInOutCubic);
			LeanTween.rotateLocal (cam, camrotation, 2f).setEase (LeanTweenType.easeInOutQuart);

			canmove = false;
			movetocredits = false;
			Invoke ("BtnFadeIn",2f);

			// Both branches leave exactly one re-enable pending, timed just after the two-second
			// camera tween.
			if(IsInvoking("SetBackGroundColliderActive"))
			{
				CancelInvoke("SetBackGroundColliderActive");
				Invoke("SetBackGroundColliderActive",2.5f);
			}

			else
			{
				Invoke("SetBackGroundColliderActive",2.5f);
			}
		}
	}

	void SetBackGroundColliderActive()
	{
		shelter.SetActive(true);
	}

	void SetTrue ()
	{
		canmove = true;
		movetocredits = false;
		BtnFadeIn_BACK ();
	}

	void BtnFadeIn()
	{
		iTween.ValueTo(btnCredits,iTween.Hash("from",0,
		             "to",1,
		             "time",0.1f,
		             "onupdate", "GetAphaValue",
		             "onupdatetarget",this.gameObject,
		             "easetype",iTween.EaseType.linear ));
		
		btnCredits.collider.enabled = true;
	}
	
	void BtnFadeOut()
	{
			iTween.ValueTo(btnCredits,iTween.Hash("from",1,
			             "to",0,
			             "time",0.1f,
			             "onupdate", "GetAphaValue",
			             "onupdatetarget",this.gameObject,
			             "easetype",iTween.EaseType.linear ));
			btnCredits.collider.enabled = false;
	}

	void GetAphaValue(float alpha)
	{
			btnAlpha = alpha;
			btnCredits.renderer.material.SetFloat("_Opacity",btnAlpha);
	}


	void BtnFadeIn_BACK()
	{

		// Spawns the roll and then snaps it to the start marker, which overrides the offsets
		// NewCredits applied.
		NewCredits ();
		
			targetCredit.position = TargetStartPOS.position;
		
		backgroundCollider.enabled = true;
		
		autoMovekey = true;

		iTween.ValueTo(overbtn,iTween.Hash("from",0,
		             "to",1,
		             "time",0.1f,
		             "onupdate", "GetAphaValue_BACK",
		             "onupdatetarget",this.gameObject,
		             "easetype",iTween.EaseType.linear ));
		
		overbtn.collider.enabled = true;
	}

	void BtnFadeOut_BACK()
	{
		backgroundCollider.enabled = false;
		autoMovekey = false;
		iTween.ValueTo(overbtn,iTween.Hash("from",1,
		             "to",0,
		             "time",0.1f,
		             "onupdate", "GetAphaValue_BACK",
		             "onupdatetarget",this.gameObject,
		             "easetype",iTween.EaseType.linear ));
		overbtn.collider.enabled = false;
	}

	void GetAphaValue_BACK(float alpha)
	{
		btnAlpha = alpha;
		overbtn.renderer.material.SetFloat("_Opacity",btnAlpha);
	}


	void NewCredits()
	{
	// For 16:9 and 3:2 the roll starts 10 units up and then moves 50 along its own up axis, while
	// for 4:3 it starts at the marker; for any other size nothing spawns and targetCredit keeps
	// its previous value.
	if(RR_ScreenState.GetScreenSize() == RR_ScreenState.EScreenSize._16to9)
		{
			targetCredit = ((GameObject)Instantiate(Resources.Load ("creditsRoot"),TargetStartPOS.position + new Vector3(0,10f,0),TargetStartPOS.rotation)).transform;
			targetCredit.transform.Translate(new Vector3(0,50f,0));
		}

		else if(RR_ScreenState.GetScreenSize() == RR_ScreenState.EScreenSize._3to2)
		{

				targetCredit = ((GameObject)Instantiate(Resources.Load ("creditsRoot"),TargetStartPOS.position + new Vector3(0,10f,0),TargetStartPOS.rotation)).transform;
				targetCredit.transform.Translate(new Vector3(0,50f,0));
		}
	
		
		else if(RR_ScreenState.GetScreenSize() == RR_ScreenState.EScreenSize._4to3)
		{
				targetCredit = ((GameObject)Instantiate(Resources.Load ("creditsRoot"),TargetStartPOS.position ,TargetStartPOS.rotation)).transform;
			
		}
	}

}

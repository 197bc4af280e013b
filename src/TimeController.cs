/*
 * Runs a per-level countdown and shows it as "remaining/total" in a text mesh, with the total
 * taken from a table indexed by the loaded scene's build index. Tapping the pause button opens the
 * pause dialog, shows a cached Chartboost interstitial and sets timeScale to 0. When time runs
 * out, the time's-up dialog opens and time is frozen. Tapping the crane-fix object plays its
 * animation, hides the object and, two seconds later, drops the roof and sets levelCompl. The
 * coroutines hand control to the crane: they turn on its driving components and send SetTar2 to
 * the main camera.
 */
using UnityEngine;
using System.Collections;

using ChartboostSDK;

public class TimeController : MonoBehaviour {
	public static int counter=1;
	public GameObject excavator1, dumper;
	public GameObject fixCrane, fixAnim;
	public GameObject roof, mycrane;

	public TextMesh timeTM;
	public float timeToCompleteLevel;
	
	/// <summary>
	/// Has 23 entries, one for each scene index 0 to 22; for example, scene 7 gets 220 seconds.
	/// </summary>
	int[] timeToCompleteLevels = new int[]{

	140,140,140,140,140,140,140,220,
	130,130,130,130,130,220,200,140,
	140,140,140,140,240,220,220
	}; // this is the time for each level

	public static bool isTimeOver,isGamePaused;
	public GameObject buttonPaused,diggerIcon,pizzaboy,controls;

	public Camera cam;
	RaycastHit hit;
	Ray ray;
	static bool digCount;
	public static bool digCount2, levelCompl;
	public GameObject gamecontrol;
	bool checkIt;
	public GameObject wallCrane, wallCrane2;
	void Start () {
		Chartboost.cacheInterstitial (CBLocation.Default);
		// Static flags keep their values across scene loads, so each level resets them here.
		digCount = false;
		digCount2 = false;
		levelCompl = false;
		timeToCompleteLevel = timeToCompleteLevels[Application.loadedLevel];
		checkIt = false;
		TimeController.counter = 1;
		isTimeOver = isGamePaused = false;

		

	}
	void Update () 
	{
		if (Input.GetKeyUp (KeyCode.Escape)&&Application.platform == RuntimePlatform.Android) {
			Application.LoadLevel (2);
				}
				ray = cam.ScreenPointToRay(Input.mousePosition);
				if(Input.GetMouseButtonDown(0))
				{
			if (Physics.Raycast (ray, out hit)) 
					{
						if(hit.collider.gameObject == buttonPaused && !isGamePaused)
						{
						GetComponent<GameDialogs>().Dia_Paused(true);
						isGamePaused = true;
						Chartboost.showInterstitial(CBLocation.Default);
						Time.timeScale = 0f;
						}
				if(hit.collider.gameObject == fixCrane){
					fixAnim.animation.Play();
				hit.collider.gameObject.SetActive(false);
				StartCoroutine("fixcran");
				}
						
					}
				}
		
		// Counting stops once the value drops below zero, and isTimeOver makes the time's-up
		// branch run only once.
		if (timeToCompleteLevel >= 0 && !isGamePaused) 
		{
						timeToCompleteLevel -= Time.deltaTime;	
				}
		if (timeToCompleteLevel <0 && !isTimeOver) 
		{
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
			isTimeOver = true;
			Time.timeScale = 0f;
		}
		// The int cast truncates toward zero, so -0.4 shows as 0.
		timeTM.text=((int)timeToCompleteLevel).ToString()+"/"+timeToCompleteLevels[Application.loadedLevel].ToString();
				
	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so the wait stalls while timeScale is 0.
	/// </summary>
	IEnumerator fixcran()
	{
	
		yield return new WaitForSeconds(2f);

		roof.rigidbody.useGravity = true;
		// Unparenting lets the roof fall on its own instead of moving with its old parent.
		roof.transform.parent = null;
		levelCompl = true;
		
	}
	/// <summary>
	/// Parents wallCrane to the crane, switches the crane's rigidbody kinematic off, on and off
	/// again 0.2 seconds apart, raises the crane 0.5 units, then enables its driving components.
	/// </summary>
	IEnumerator diger()
	{
		yield return new WaitForSeconds(3f);
		wallCrane.transform.parent = mycrane.transform;
		gamecontrol.SetActive (true);
		mycrane.GetComponent<Rigidbody>().isKinematic = false;
		yield return new WaitForSeconds(0.2f);
		mycrane.GetComponent<Rigidbody>().isKinematic = true;
		yield return new WaitForSeconds(0.2f);
		mycrane.GetComponent<Rigidbody>().isKinematic  = false;
		mycrane.transform.position = new Vector3(mycrane.transform.position.x,mycrane.transform.position.y+0.5f, mycrane.transform.position.z);
	
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
		mycrane.GetComponent<CarController>().enabled = true;
		mycrane.GetComponent<CarController>().enginePower = 25;
		mycrane.GetComponent<Detection2>().enabled = true;
		mycrane.GetComponent<Rotation>().enabled = true;
	}
	/// <summary>
	/// Same sequence as diger, but parents wallCrane2.
	/// </summary>
	IEnumerator diger2()
	{
		yield return new WaitForSeconds(3f);
		wallCrane2.transform.parent = mycrane.transform;
		gamecontrol.SetActive (true);
		mycrane.GetComponent<Rigidbody>().isKinematic = false;
		yield return new WaitForSeconds(0.2f);
		mycrane.GetComponent<Rigidbody>().isKinematic = true;
		yield return new WaitForSeconds(0.2f);
		mycrane.GetComponent<Rigidbody>().isKinematic  = false;
		mycrane.transform.position = new Vector3(mycrane.transform.position.x,mycrane.transform.position.y+0.5f, mycrane.transform.position.z);
		
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
		mycrane.GetComponent<CarController>().enabled = true;
		mycrane.GetComponent<CarController>().enginePower = 25;
		mycrane.GetComponent<Detection2>().enabled = true;
		mycrane.GetComponent<Rotation>().enabled = true;
	}
	IEnumerator Delay (float t) { 


		yield return new WaitForSeconds(t);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
		
	}
	




}

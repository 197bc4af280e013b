/*
 * Drives one level's parking and delivery flow from the character controller's collisions. A
 * "destination" hit hands over to a timed walking scene. A "finaldestination" hit pays cash and
 * shows success, and a "fail" hit shows failure. The static flags val and finalparkingCounter are
 * reset in Start and let those two branches fire only once. Update jumps to parkingRef2 when
 * Detection2.pizzaboy is raised.
 */
using UnityEngine;
using System.Collections;

public class CollisionDetection : MonoBehaviour {
	public GameObject controls;
	public GameObject carControls;
	public GameObject parking2;
	public GameObject ArrowTruck;
	public GameObject greenLiteFirst;
	public GameObject lionArrow;
	public GameObject lion;
	public GameObject parkingRef2;
	public GameObject[] cashAnim;
	public TextMesh tmCash;
	
	public static int parkingCounter;
	public static int finalparkingCounter;
	static bool val = false;
	static bool val2 = false;
	
	void Start(){
		val = false;
		val2 = false;
		 parkingCounter = 0;
		 finalparkingCounter=0;
	}
	
	
	/// <summary>
	/// The position is copied from parkingRef2, and the flag is cleared at once so the jump happens
	/// only one time for each raise.
	/// </summary>
	void Update(){
		if (Detection2.pizzaboy){
			transform.position = new Vector3(parkingRef2.transform.position.x,parkingRef2.transform.position.y,parkingRef2.transform.position.z);
			Detection2.pizzaboy = false;
		}
	} 
	
	
	void OnControllerColliderHit(ControllerColliderHit hit){
		
		/*Parking*/
		if(hit.collider.tag == "finaldestination" && finalparkingCounter == 0&& TimeController.isGamePaused  == false){
			// A missing "myCash" key reads as 0. For example, a saved 250 becomes 350.
			PlayerPrefs.SetInt("myCash", (PlayerPrefs.GetInt("myCash") + 100));
			tmCash.text = PlayerPrefs.GetInt("myCash").ToString();
			finalparkingCounter = 1;
		
				// Setting the time scale to 0 freezes scaled time, and the pause flag stops a
				// later "fail" hit from stacking a second dialog.
				Time.timeScale = 0;
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
				controls.SetActive(false);
				TimeController.isGamePaused = true;
		}
		
		
		if (hit.collider.tag == "destination"){
			Debug.Log(hit.collider.name);
			
			// OnControllerColliderHit repeats for every frame of contact, so val lets the sequence
			// start only on the first contact.
			if (val == false){
				val = true;
				controls.SetActive(false);
				GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
				 greenLiteFirst.SetActive(false);
				lionArrow.SetActive(false);
				lion.GetComponent<Animation>().enabled = false;
				PersonWalker.personWalk = true;
				StartCoroutine("charanim");
			}
		}
		if (hit.collider.tag == "fail" && TimeController.isGamePaused == false){
			TimeController.isGamePaused = true;
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
			Time.timeScale = 0;
			controls.SetActive(false);
		}
	}
	
	IEnumerator charanim(){
		// WaitForSeconds counts scaled time, so this wait stalls while timeScale is 0.
		yield return new WaitForSeconds(5);
		parking2.SetActive(true);
		ArrowTruck.SetActive(true);
		PersonWalker.personWalk = false;
		PersonWalker.personDeath = true;
		controls.SetActive(true);
		GameObject.FindWithTag("t1").gameObject.SetActive(false);
		GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");
		lion.GetComponent<Animation>().enabled = true;
	}
}

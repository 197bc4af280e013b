/*
 * Ends the level for a player vehicle in Unity, either as a failure or as a success. Trigger
 * entries from tagged characters or cars start levelFailed. Trigger entries from named parking and
 * destination zones advance through the stages or start enim, which ends the level as a success.
 * Collisions with anything outside a short list of tags also start levelFailed, and isCollided
 * stops repeats. Start must run before enim, since enim uses the camera that Start caches.
 */
using UnityEngine;
using System.Collections;


public class Detection2 : MonoBehaviour
{
		
	RaycastHit hit;
	
	public GameObject parking;
	public GameObject parking3;
	public GameObject destinationPoint;
	public GameObject parkingRef;
	public GameObject parkingRef2;
	public GameObject parkingRef4;
	
	private bool parked;
	private bool parked2;
	private bool parked11;
	
	private bool parked22;
	
	private Camera cam;
	private SmoothFollow smoothFollowScript;
	
	public GameObject[] jalnotraLife;
	
	public AudioClip completeSound;
	public AudioClip crash;
	public Transform pivot;
	public Transform water;
	public Transform waterfall;
	public Transform park;
	public Transform park2;
	public Transform parkTwo1;
	public Transform parkTwo2;
	
	
	int life = 150;
	int levels;
	 
	 bool chartboost;
	
	public GameObject arrow1;
	public GameObject arrow2;
	
	public GameObject arrow3;
	
	public GameObject arrow4;
	
	 
	 public GameObject front;
	  public GameObject hand;
	   public GameObject woodsBarrier;
	   public static bool isSessionActive = false;
	   private float direction;
	   private float direction2;
	   
	 public Transform target;
	 
	 public Transform parkk, parkk2;
	 
	 public GameObject parking22;
	 public GameObject parking33;
	 public GameObject parking44;
	 
	 public GameObject wall2;
	 public GameObject liefs;
	 
	 private bool parking3Reached;
	 private bool parking2Reached;
	 private bool parking4Reached;
	 
	 private bool parkingReached;
	 
	 public static bool pizzaboy;
	 public GameObject gamecontrol;
	 
	 public GameObject truckbackpart;
	 public GameObject moveControl;
	 
	 public GameObject playerAnimal;
	 public GameObject moveJoyStick;
	 
	 public int lifeCount;
	 
	/// <summary>
	/// Set when a collision starts levelFailed, so one obstacle contact starts only one failure
	/// coroutine. OnCollisionExit clears it again.
	/// </summary>
	private bool isCollided;
	
	public AudioClip failSound;
	
	bool b ; 
	
	/// <summary>
	/// Static fields keep their values across scene loads, so pizzaboy is reset here. The camera is
	/// cached because enim needs its GameDialogs.
	/// </summary>
	void Start()
	{
		
		parked11 = false;
		parkingReached = false;
		
		pizzaboy = false;
		
		chartboost = false;
		GameObject.FindWithTag("pause").SetActive(true);
		levels = Application.loadedLevel;
		
		cam = GameObject.FindWithTag("MainCamera").camera;
		
		
		
		
		b = false;
		
		smoothFollowScript = (SmoothFollow)gameObject.GetComponent("SmoothFollow");
		
	}
	
	
	void Update()
	{
		
		var fwd = transform.TransformDirection(Vector3.up);
		if (Physics.Raycast(transform.position, -fwd, out hit, 20))
		{
			
		}
		
	}
	
	/// <summary>
	/// Each check is a separate if rather than else-if, so a collider that matches several
	/// conditions runs every matching branch. Characters and cars are matched by tag, and zones by
	/// object name.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		
		if (col.collider.tag == "cars")
		{
			
			rigidbody.isKinematic = true;
			// Disabling CharterScript stops the character's own behaviour before the failure
			// sequence starts.
			col.collider.gameObject.GetComponent<CharterScript>().enabled = false;
		
			
			 
				StartCoroutine("levelFailed");
			
			Debug.Log("car");
		}
		
			if (col.collider.tag == "male1")
		{
			
					rigidbody.isKinematic = true;
					col.collider.gameObject.animation.Play("deathboy");
					col.collider.gameObject.GetComponent<CharterScript>().enabled = false;
					StartCoroutine("levelFailed");
					Debug.Log("male1");
		}
		
		
			if (col.collider.tag == "male2")
		{
			
			rigidbody.isKinematic = true;
			col.collider.gameObject.animation.Play("deathboy2");
			 col.collider.gameObject.GetComponent<CharterScript>().enabled = false;
		
			
			 
				StartCoroutine("levelFailed");
			
				Debug.Log("male2");
		}
		
		// This branch has no Reached flag, so entering the destination again starts another enim.
		if (col.collider.name == "destination")
			{
				rigidbody.isKinematic = true;
				
				
				StartCoroutine("enim");
			}
		
		
		  // The Reached flags let each parking spot act only once.
		  if (col.collider.name == "Parking" && !parkingReached)
			{
				
				parkingReached = true;
				 
				
			}
			
			if (col.collider.name == "Parking3" && !parking3Reached)
			{
				StartCoroutine("enim");
				
				parking3Reached = true;
				 
				
			}
			
			
				// Hands control from the vehicle to the character. It freezes the body, turns off
				// the Player's CarController and Rotation, shows the next marker and arrow, and
				// hides this trigger.
				if (col.collider.name == "Parking2" && !parking2Reached)
			{
				rigidbody.isKinematic = true;
				playerAnimal.GetComponent<Animation>().enabled = true;
				
				gamecontrol.SetActive(false);
				
				parking33.SetActive(true);
				
				arrow2.SetActive(false);
				arrow3.SetActive(true);
				
				 col.collider.gameObject.SetActive(false);
				 
				 truckbackpart.SetActive(true);
				moveControl.SetActive(true);
				
				GameObject.FindWithTag("Player").GetComponent<CarController>().enabled = false;
				
				GameObject.FindWithTag("Player").GetComponent<Rotation>().enabled = false ;
				
				
				// SendMessageUpwards calls SetTar2 on the camera object and its parents. With the
				// default options it logs an error if nothing receives the message.
				GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2"); 
				 // Static flag, reset to false in Start.
				 pizzaboy =true;
				
				parking2Reached = true;
				 
				
			}
			
			
			 // Snaps the vehicle to parkingRef4's X and Z but keeps its own height, so it lines up
			 // wherever it entered the zone. This stage does not end the level.
			 if (col.collider.name == "Parking4" && !parking4Reached)
			{
				
				parking44.SetActive(true);
				
				arrow3.SetActive(false);
				 
				 col.collider.gameObject.SetActive(false);
				rigidbody.isKinematic = true;
				 
				
				gamecontrol.SetActive(false);
				
				
				transform.position = new Vector3(parkingRef4.transform.position.x , transform.position.y , parkingRef4.transform.position.z);
				transform.rotation = parkingRef4.transform.rotation;
				
			
				
				parking4Reached = true;
			}
			
			
			
			
			
			// Same snap as Parking4, but with no once-only flag, and it then finishes the level.
			if (col.collider.name == "Parking5")
			{
				
				
				 col.collider.gameObject.SetActive(false);
				rigidbody.isKinematic = true;
				 
				
				gamecontrol.SetActive(false);
				
				
				transform.position = new Vector3(parkingRef4.transform.position.x , transform.position.y , parkingRef4.transform.position.z);
				transform.rotation = parkingRef4.transform.rotation;
				
			
				StartCoroutine("enim");
				
			}
		
	}
	
	 
	/// <summary>
	/// Waits 0.1 s, then plays the completion sound, shows the success dialog, hides the controls
	/// and pauses the game.
	/// </summary>
	IEnumerator enim()
	{
				yield return new WaitForSeconds (0.1f);
		
		
		
		
					rigidbody.isKinematic = true;
					audio.clip = completeSound;
					audio.PlayOneShot(completeSound);
					cam.GetComponent<GameDialogs>().Dia_Success();
					
					gamecontrol.SetActive(false);
					moveJoyStick.SetActive(false);
					
					// A timeScale of 0 also freezes scaled WaitForSeconds calls. So if levelFailed
					// is still in its 10 s wait, it will not finish while the game is paused.
					Time.timeScale = 0;
	}
	
	
	/// <summary>
	/// Any contact whose tag is not ground, destination, lion, girl or parkref fails the level. For
	/// example, a collider named cone with some other tag both fails the level and logs.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if (col.collider.tag != "ground" && col.collider.tag != "destination" && col.collider.tag != "lion" && col.collider.tag != "girl" && col.collider.tag != "parkref" && !isCollided) 
		{
			
			Debug.Log("Bhai g dobara start karo" + col.collider.name);
		
				StartCoroutine("levelFailed");
			
			isCollided = true;
		}
		
		if(col.collider.name == "cone")
		{
			
			Debug.Log("Bus Takra with Cone");
			
		}
		
		
		
	}
	
	/// <summary>
	/// Waits 0.02 s, sends hit to the camera, freezes the body and disables the control scripts.
	/// After 10 s it shows the failure dialog, pauses time and plays failSound.
	/// </summary>
	IEnumerator levelFailed()
	{
				yield return new WaitForSeconds (0.02f);
		
				GameObject.FindWithTag("MainCamera").SendMessageUpwards("hit");
				
				
				rigidbody.isKinematic = true;
				transform.GetComponent<CarController>().enabled = false;
				
				transform.GetComponent<Rotation>().enabled = false;
		
				// Disabling this component stops Update but does not stop this coroutine, which
				// keeps running.
				transform.GetComponent<Detection2>().enabled = false;
		
				yield return new WaitForSeconds (10f);
				
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
				
				Time.timeScale=0;
		
				Debug.Log("Bhai g dobara start karo xx");
		
				audio.clip = failSound;
					audio.PlayOneShot(failSound);
		
	}
	
		/// <summary>
		/// Leaving any collider that is not ground, including allowed tags such as lion, clears
		/// isCollided. A later obstacle contact can then start levelFailed again.
		/// </summary>
		void OnCollisionExit(Collision col)
	{
		if (col.collider.tag != "ground" ) 
		{
			isCollided = false;
		}
	}
 
}

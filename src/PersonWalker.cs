using UnityEngine;

public class PersonWalker : MonoBehaviour {
	public static bool personWalk = false;
	public static bool personDeath;

	// Use this for initialization
	void Start () {
		
		personWalk = false;
		personDeath = false;

		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
			
		    if (personWalk) {
			gameObject.animation.Play();
			transform.Translate(Vector3.forward*0.01f);
		}
		// Static flag: the first walker to see it destroys itself and clears it, so the others
		// stay.
		if (personDeath) {
			Destroy(gameObject);
			personDeath = false;
		}
			
		
	}
}

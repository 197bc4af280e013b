using UnityEngine;

/// <summary>
/// Casts four one-unit rays around the player and freezes the game when one hits a collider tagged
/// "fail"; nothing here restores the timescale.
/// </summary>
public class playerscript : MonoBehaviour {
	RaycastHit hit;
	RaycastHit lefthit;
	RaycastHit ritehit;
	RaycastHit backhit;
	Ray ray;
	public Vector3 frontoffSets,leftoffSets,riteoffSets,backoffSets;
	// Use this for initialization
	void Start () {


	
	}

	// Update is called once per frame
	void Update () {
		Vector3 forward = transform.TransformDirection (Vector3.forward);
		Debug.DrawRay (transform.position+transform.TransformDirection(frontoffSets), forward,Color.red);
		// Offsets turn with the player, as the direction does. Only the nearest collider counts,
		// so a closer untagged one hides a "fail" collider behind it.
		if (Physics.Raycast (transform.position+transform.TransformDirection(frontoffSets), forward, out hit, 1F)) {

			if(hit.collider.tag == "fail"){
			
				Time.timeScale = 0;
			}
		}

	

		
		Vector3 back = transform.TransformDirection (Vector3.back);
		Debug.DrawRay (transform.position+transform.TransformDirection(backoffSets), back,Color.red);
		if (Physics.Raycast (transform.position+transform.TransformDirection(backoffSets), back, out backhit, 1F)) {
		
			if(backhit.collider.tag == "fail"){
				Time.timeScale = 0;
			}
		}
		Vector3 left = transform.TransformDirection (Vector3.left);
		Debug.DrawRay (transform.position+transform.TransformDirection(leftoffSets), left,Color.red);
		if (Physics.Raycast (transform.position+transform.TransformDirection(leftoffSets), left, out lefthit, 1F)) {
		
			if(lefthit.collider.tag == "fail"){
				Time.timeScale = 0;
			}
		}
		Vector3 rite = transform.TransformDirection (Vector3.right);
		Debug.DrawRay (transform.position+transform.TransformDirection(riteoffSets), rite,Color.red);
		if (Physics.Raycast (transform.position+transform.TransformDirection(riteoffSets), rite, out ritehit, 1F)) {
		
			if(ritehit.collider.tag == "fail"){
				Time.timeScale = 0;
			}
			else 
			{
				Debug.Log("hit");
			}
		}
		
	}
}

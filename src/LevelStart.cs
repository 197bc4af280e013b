/*
 * When a click on StartButton is detected, hides the menu, shows loading for two seconds, then
 * enables the pause collider, the main camera's TimeController and pizzaWalkChar.
 */
using UnityEngine;
using System.Collections;

public class LevelStart : MonoBehaviour
{
	public GameObject MainMenu;											 
	public GameObject StartButton;											
																			
	public GameObject Loading;								// Ссылка на загрузку уровня
	public GameObject pizzaWalkChar;

	public Camera cam;
	private RaycastHit hit;
	private Ray ray;												

	void Start()
	{
		MainMenu.SetActive(true);										// Обозначаем активность объекта меню
	}

	void Update()
	{
		ray = cam.ScreenPointToRay (Input.mousePosition);
		if (Input.GetMouseButtonDown (0)) {
			if (Physics.Raycast (ray, out hit)) {
				// Only a ray hit on StartButton's own collider counts; misses and other objects
				// are ignored.
				if (hit.collider.gameObject == StartButton) {

					MainMenu.SetActive (false);
					Loading.SetActive (true);
					StartCoroutine ("levelStart");
				}
			}
		}
	}

	IEnumerator levelStart()
	{
		yield return new WaitForSeconds (2);			// Ждём для анимации закрытия панели
		Loading.SetActive(false);				// Отключаем загрузку		
		// Objects tagged pause and MainCamera must exist when the wait ends.
		GameObject.FindWithTag ("pause").GetComponent<BoxCollider> ().enabled = true;
		GameObject.FindWithTag ("MainCamera").GetComponent<TimeController> ().enabled = true;
		pizzaWalkChar.SetActive (true);
	}
}

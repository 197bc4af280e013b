using UnityEngine;

/// <summary>
/// Shows the level's dialogs; it sits on the MainCamera.
/// </summary>
public class GameDialogs : MonoBehaviour {
	public GameObject success, failed, paused, timesUp;

	public void Dia_Success(){
		success.SetActive(true);
	}

	public void Dia_Failed(){
		failed.SetActive(true);
	}

	public void Dia_Paused(bool b){
		paused.SetActive(b);
	}

	public void Dia_TimesUp(){
		timesUp.SetActive(true);
	}
}

/*
 * The Escape button shows or hides a pause menu and freezes time while it is shown. The restart,
 * resume and quit handlers each set the time scale back to 1 before acting.
 */
using UnityEngine;

public class EscapeMenu : MonoBehaviour {
	public GameObject UI;
	public Color mainMenuFadeColor = Color.black;
	public Color restartFadeColor = Color.black;
	
	void Start () {
		UI.SetActiveRecursively(false);
	}

	void Update () {
		if(Input.GetButtonDown("Escape")) {
			if(UI.active) {
				OnResume();
			}
			else {
				Time.timeScale = 0;
				UI.SetActiveRecursively(true);
			}
		}
	}
	
	public void OnRestart() {
		// The time scale is reset first because DoFade advances by Time.deltaTime, which stays
		// zero while time is frozen.
		Time.timeScale = 1;
		LevelLoadFade.FadeAndLoadLevel(Application.loadedLevel, restartFadeColor, .5f);
	}
	
	public void OnResume() {
		Time.timeScale = 1;
		UI.SetActiveRecursively(false);
	}
	
	public void OnQuit() {
		Time.timeScale = 1;
		LevelLoadFade.FadeAndLoadLevel(0, mainMenuFadeColor, .5f);
	}
}

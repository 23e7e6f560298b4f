/*
 * Once fadeOutDelay seconds have passed after start, it fades to black over fadeOutTime and loads
 * level 0.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {
	public float fadeOutDelay = 10;
	public float fadeOutTime = 2;
	
	private float timeout;

	void Start () {
		timeout = Time.time + fadeOutDelay;
	}
	
	void Update () {
		if(Time.time >= timeout) {
			LevelLoadFade.FadeAndLoadLevel(0, Color.black, fadeOutTime);
			// Destroying the object keeps the fade from being started again on later frames.
			Destroy(gameObject);
		}
	}
}

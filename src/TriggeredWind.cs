/*
 * Plays the attached audio the first time a player-tagged collider enters the trigger, then
 * removes this component so it fires once.
 */
using UnityEngine;

public class TriggeredWind : MonoBehaviour {
	void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player")) {
			audio.Play();			
			Destroy(this);
		}
	}
}

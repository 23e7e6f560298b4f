/*
 * Moves this object toward the player while the player is within sightRadius and not in light,
 * swapping between an angry and a calm sound only when the chase state flips.
 */
using UnityEngine;

public class ChasePlayer : MonoBehaviour {
	
	public float moveSpeed = 10;
	public float rotationSpeed = 10;
	public float sightRadius = 9;
	public GameObject player;	
	
	private bool isChasing = false;	
	private AudioObject lastAudio;
	
	void Start() {
		isChasing = false;
	}
	
	void Update () {
		// Until a player-tagged object is found, each frame only searches and does nothing else.
		if(!player) {
			player = GameObject.FindWithTag("Player");
			return;
		}
		Vector3 toPlayer = player.transform.position - transform.position;

		if(toPlayer.magnitude < sightRadius && !((PlayerState)player.GetComponent(typeof(PlayerState))).playerInLight) {
			// The isChasing flag makes the sound swap happen once per transition, stopping the
			// previous clip before starting the next.
			if(!isChasing) {
				if(lastAudio) lastAudio.Stop(0.2f);
				lastAudio = AudioController.Play("AngryBuzz", this.transform);
				isChasing = true;
			}
			
			// This turns toward the player and then advances along the new forward direction, both
			// scaled by frame time.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position), rotationSpeed * Time.deltaTime);
			transform.position += transform.forward*moveSpeed*Time.deltaTime;
		}
		else if(isChasing) {
			if(lastAudio) lastAudio.Stop(0.2f);
			lastAudio = AudioController.Play("Buzz", this.transform);
			isChasing = false;
		}
	}
}

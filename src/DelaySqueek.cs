/*
 * Stops the attached audio at startup and plays it again after a random wait of zero to two
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class DelaySqueek : MonoBehaviour {

	IEnumerator Start () {
		audio.Stop ();
		var delayTime = Random.value * 2;
		yield return new WaitForSeconds(delayTime);
		audio.Play();
	}
}

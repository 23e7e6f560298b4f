/*
 * Spawns two Monster copies at startup, at x 0 and x 10.
 */
using UnityEngine;

public class InitLevel : MonoBehaviour {
	
	public Transform Monster;
	
	void Start () {
		for (var i = 0; i < 2; i++) 
			Instantiate(Monster, new Vector3(i * 10, 0, 0), Quaternion.identity);
	}
}

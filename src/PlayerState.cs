/*
 * Holds one flag: whether the player stands in light.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour {
	public bool playerInLight;
}

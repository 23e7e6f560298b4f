/*
 * Each physics step pushes the rigidbody up at an offset point, with more force the deeper that
 * point sits below the water level, and a trigger tagged Water resets that level.
 */
using UnityEngine;

public class Buoyancy : MonoBehaviour {
	
	public float waterLevel;
	public float floatHeight;
	
	public Vector3 buoyancyCentreOffset;
	
	public float bounceDamp;
	
	void FixedUpdate () {
		var actionPoint = transform.position + transform.TransformDirection(buoyancyCentreOffset);
		// The factor is 1 at the water level and 0 at floatHeight above it. For example, with
		// waterLevel 0 and floatHeight 2, a point at y -1 gives 1.5.
		var forceFactor = 1f - ((actionPoint.y - waterLevel) / floatHeight);
		
		if (forceFactor > 0) {
			// Upward velocity subtracts from the lift, so bounceDamp slows bobbing.
			var uplift = -Physics.gravity * (forceFactor - rigidbody.velocity.y * bounceDamp);
			rigidbody.AddForceAtPosition (uplift, actionPoint);
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.CompareTag ("Water")) {
			waterLevel = other.transform.position.y;
		}
	}
}

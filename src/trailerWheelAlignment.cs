/*
 * On every physics step, copies the linked WheelCollider's world rotation onto this object, and
 * copies its position only while broken is false.
 */
using UnityEngine;

public class trailerWheelAlignment : MonoBehaviour {
	public WheelCollider CorrespondingCollider;
	public bool broken;

	private void FixedUpdate() {
		Vector3 position;
		Quaternion quaternion;
		CorrespondingCollider.GetWorldPose(out position, out quaternion);


		if (!broken) {
			gameObject.transform.position = position;
		}


		gameObject.transform.rotation = quaternion;
	}
}

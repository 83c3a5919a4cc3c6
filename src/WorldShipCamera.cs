/*
 * Keeps the main camera zoom units above the followed ship and, in LateUpdate, aims it at the ship
 * with world forward as the up direction.
 */
using UnityEngine;

public class WorldShipCamera : MonoBehaviour {

	public UserShip userShip;
	public float zoom = 100.0f;

	void Update() {
		if (Camera.main != null && userShip != null) {
			Camera.main.transform.position = userShip.transform.position + (Vector3.up * zoom);
		}
	}

	void LateUpdate() {
		if (Camera.main != null && userShip != null) {
	        Camera.main.transform.LookAt(userShip.transform, Vector3.forward);
		}
	}
}

/*
 * Keeps the camera over the ship on X and Z at its own height, and scrolls the background texture
 * against the camera's motion.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShipCamera : MonoBehaviour
{
	public GameObject ship;
	public Material bgMaterial;
	[Range(0.0f, 1.0f)]
	public float offSetSpeed = 0.1f;

	void Start ()
	{
		
	}

	void LateUpdate ()
	{
		if (ship != null)
		{
			Vector3 prev = this.transform.position;

			this.transform.position = new Vector3(ship.transform.position.x, this.transform.position.y, ship.transform.position.z);

			float xOffset = this.transform.position.x - prev.x;
			float yOffset = this.transform.position.z - prev.z;

			// Negated so the texture moves opposite to the camera. For example, a move of 2 at
			// speed 0.1 shifts the offset by -0.2.
			xOffset *= offSetSpeed * -1.0f;
			yOffset *= offSetSpeed * -1.0f;

			Vector2 currentOffset = this.bgMaterial.mainTextureOffset;

			xOffset += currentOffset.x;
			yOffset += currentOffset.y;

			this.bgMaterial.mainTextureOffset = new Vector2(xOffset, yOffset);
		}
	}
}

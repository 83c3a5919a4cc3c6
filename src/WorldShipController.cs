/*
 * Each frame moves the ship by the speed slider, turns it by the steering slider, and scrolls the
 * parallax texture against the movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldShipController : MonoBehaviour {

	public UserShip userShip;
	public Scrollbar steering;
	public Scrollbar speed;
	public Material paralax;

	public float translateSpeed = 10.0f;
	public float rotateSpeed = 100.0f;

	void Update() {
        if (userShip != null) {
            Vector3 offset = userShip.transform.position; 

            // Speed 0.5 with translateSpeed 10 moves the ship 5 units per second along its own
            // forward axis.
            userShip.transform.Translate(new Vector3(0, 0, (speed.value*translateSpeed) * Time.deltaTime), Space.Self);
            // Steering 0.5 goes straight; 0 turns at -100 and 1 at +100 degrees per second.
            userShip.transform.Rotate(userShip.transform.up, 2 * (steering.value - 0.5f) * rotateSpeed * Time.deltaTime, Space.Self);

            // Offset is old position minus new, scaled so that 100 world units scroll one full
            // texture width.
            offset -= userShip.transform.position; 
            offset /= 100.0f;

            Vector2 texture = paralax.GetTextureOffset("_MainTex");
            texture.x -= offset.x;
            // Wraps the offset back into 0..1, so -0.02 becomes 0.98; one step is enough while a
            // frame moves less than 100 units.
            if (texture.x < 0) {
                texture.x = 1 + texture.x;
            } else if (texture.x > 1) {
                texture.x = texture.x - 1;
            }
            texture.y -= offset.z;
            if (texture.y < 0) {
                texture.y = 1 + texture.y;
            } else if (texture.y > 1) {
                texture.y = texture.y - 1;
            }
            paralax.SetTextureOffset("_MainTex", texture);
        }
	}
}

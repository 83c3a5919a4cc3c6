using UnityEngine;
using UnityEngine.UI;

public class Blackhole : MonoBehaviour {

	public Renderer rend;
	private float offsetY = 1f;
	public float versneller = 0.006f;
	// Use this for initialization
	void Start(){
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Offset grows by versneller every frame, so scroll speed follows frame rate.
		offsetY = offsetY + versneller;
		rend.material.SetTextureOffset ("_MainTex", new Vector2(0,offsetY));
	
	}

}

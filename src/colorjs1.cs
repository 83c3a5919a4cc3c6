[System.Serializable]
public partial class colorjs1 : global::UnityEngine.MonoBehaviour
{
	public colorjs1()
	{
	}

	public virtual void Start()
	{
		global::UnityEngine.Color c;
		c = global::UnityEngine.Color.red;
		this.lt = GetComponent<global::UnityEngine.Light>();
		float r;
		r = 1;
		float r2;
		// The 0.5 to 0.7 range keeps the other channels close together, so tints stay soft.
		r2 = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float g;
		g = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float b;
		b = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float r3;
		r3 = 1;
		float r4;
		r4 = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float g2;
		g2 = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float b2;
		b2 = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float r5;
		r5 = 1;
		// The channel fixed at 1 sets the tint: red, green or blue.
		if (global::UnityEngine.Random.Range(1, 3) == 1)
		{
			c = new global::UnityEngine.Color(r, r2, g);
		}
		else if (global::UnityEngine.Random.Range(1, 3) == 2)
		{
			c = new global::UnityEngine.Color(b, r3, r4);
		}
		else
		{
			c = new global::UnityEngine.Color(g2, b2, r5);
		}
		// Needs a Light on the same GameObject.
		this.lt.color = c;
	}

	public virtual void Update()
	{
	}
}

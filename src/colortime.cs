[System.Serializable]
public partial class colortime : global::UnityEngine.MonoBehaviour
{
	public colortime()
	{
		this.colorStart = global::UnityEngine.Color.red;
		this.colorEnd = global::UnityEngine.Color.green;
		this.duration = 1f;
	}

	public virtual void Start()
	{
		// With the +1 below, the duration ends up between 4 and 6 seconds.
		duration = global::UnityEngine.Random.Range(3f, 5f);
		duration += 1;
		rend = GetComponent<global::UnityEngine.Renderer>();
		float r;
		r = 1;
		float r2;
		// The channel fixed at 1 sets the tint; the other two stay between 0.5 and 0.7.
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
		if (global::UnityEngine.Random.Range(1, 3) == 1)
		{
			colorStart = new global::UnityEngine.Color(r, r2, g);
		}
		else if (global::UnityEngine.Random.Range(1, 3) == 2)
		{
			colorStart = new global::UnityEngine.Color(b, r3, r4);
		}
		else
		{
			colorStart = new global::UnityEngine.Color(g2, b2, r5);
		}
		// Reading material gives this renderer its own material instance, so each object keeps its
		// own tint.
		rend.material.color = colorStart;
		// This only has an effect if the shader declares _RimColor.
		rend.material.SetColor("_RimColor", colorStart);
	}

	public virtual void Update()
	{
	}
}

[System.Serializable]
public partial class colorjs : global::UnityEngine.MonoBehaviour
{
	public colorjs()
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
		r2 = global::UnityEngine.Random.Range(0.1f, 1f);
		float g;
		g = global::UnityEngine.Random.Range(0.1f, 1f);
		float b;
		b = global::UnityEngine.Random.Range(0.1f, 1f);
		float r3;
		r3 = 1;
		float r4;
		r4 = global::UnityEngine.Random.Range(0.1f, 1f);
		float g2;
		g2 = global::UnityEngine.Random.Range(0.1f, 1f);
		float b2;
		b2 = global::UnityEngine.Random.Range(0.1f, 1f);
		float r5;
		r5 = 1;
		float lightIntensity;
		// The integer overload excludes its maximum, so the intensity is a whole number from 0 to
		// 7.
		lightIntensity = global::UnityEngine.Random.Range(0, 8);
		// Each branch keeps one channel at 1 and the other two between 0.1 and 1, giving a red,
		// green or blue tint.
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
		this.lt.intensity = lightIntensity;
	}

	public virtual void Update()
	{
	}
}

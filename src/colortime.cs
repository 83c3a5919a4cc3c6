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
		// Float Range is inclusive, so after the increment below, duration lies between 4 and 6.
		duration = global::UnityEngine.Random.Range(3f, 5f);
		duration += 1;
		// A Renderer is needed here; reading rend.material gives this object its own material
		// instance, so other objects sharing that material keep their color.
		rend = GetComponent<global::UnityEngine.Renderer>();
		float redTintGreen = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float redTintBlue = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float greenTintRed = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float greenTintBlue = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float blueTintRed = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float blueTintGreen = global::UnityEngine.Random.Range(0.5f, 0.7f);
		// The base color is a pastel: red-dominant half the time, and green or blue a quarter each
		// because the else-if rolls a second time.
		if (global::UnityEngine.Random.Range(1, 3) == 1)
		{
			colorStart = new global::UnityEngine.Color(1, redTintGreen, redTintBlue);
		}
		else if (global::UnityEngine.Random.Range(1, 3) == 2)
		{
			colorStart = new global::UnityEngine.Color(greenTintRed, 1, greenTintBlue);
		}
		else
		{
			colorStart = new global::UnityEngine.Color(blueTintRed, blueTintGreen, 1);
		}
		rend.material.color = colorStart;
		// The same color also goes to the shader's _RimColor property, next to the main material
		// color.
		rend.material.SetColor("_RimColor", colorStart);
	}

	public virtual void Update()
	{
	}
}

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
		// This fetches the Light on this GameObject; only its color is set, so the intensity stays
		// as configured.
		this.lt = GetComponent<global::UnityEngine.Light>();
		// Tints between 0.5 and 0.7 keep the two weaker channels close together, which gives
		// pastel hues rather than a wide 0.1 to 1 spread.
		float redTintGreen = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float redTintBlue = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float greenTintRed = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float greenTintBlue = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float blueTintRed = global::UnityEngine.Random.Range(0.5f, 0.7f);
		float blueTintGreen = global::UnityEngine.Random.Range(0.5f, 0.7f);
		// Each roll returns 1 or 2, and a second roll decides green versus blue, so the odds are
		// one half, one quarter and one quarter.
		if (global::UnityEngine.Random.Range(1, 3) == 1)
		{
			c = new global::UnityEngine.Color(1, redTintGreen, redTintBlue);
		}
		else if (global::UnityEngine.Random.Range(1, 3) == 2)
		{
			c = new global::UnityEngine.Color(greenTintRed, 1, greenTintBlue);
		}
		else
		{
			c = new global::UnityEngine.Color(blueTintRed, blueTintGreen, 1);
		}
		this.lt.color = c;
	}

	public virtual void Update()
	{
	}
}

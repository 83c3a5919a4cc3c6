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
		// A Light is expected on the same GameObject; its color and intensity are set once here,
		// and Update leaves them alone.
		this.lt = GetComponent<global::UnityEngine.Light>();
		float redTintGreen = global::UnityEngine.Random.Range(0.1f, 1f);
		float redTintBlue = global::UnityEngine.Random.Range(0.1f, 1f);
		float greenTintRed = global::UnityEngine.Random.Range(0.1f, 1f);
		float greenTintBlue = global::UnityEngine.Random.Range(0.1f, 1f);
		float blueTintRed = global::UnityEngine.Random.Range(0.1f, 1f);
		float blueTintGreen = global::UnityEngine.Random.Range(0.1f, 1f);
		// The integer overload excludes the maximum, so intensity is a whole number from 0 to 7,
		// and 0 leaves the light dark.
		float lightIntensity = global::UnityEngine.Random.Range(0, 8);
		// Range(1, 3) yields 1 or 2, and the else-if rolls again, so red dominates half the time
		// and green and blue a quarter each.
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
		this.lt.intensity = lightIntensity;
	}

	public virtual void Update()
	{
	}
}

[System.Serializable]
public partial class RotateRight : global::UnityEngine.MonoBehaviour
{
	public RotateRight()
	{
		this.draai = 60;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// This turns draai degrees per second about local x; with the default 60 and a 0.02 s
		// frame, that is 1.2 degrees per frame.
		transform.Rotate(global::UnityEngine.Vector3.right * global::UnityEngine.Time.deltaTime * draai);
	}
}

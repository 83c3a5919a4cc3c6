[System.Serializable]
public partial class RotateUniform : global::UnityEngine.MonoBehaviour
{
	public RotateUniform()
	{
		this.draai = 60;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Vector3.one applies the same draai*deltaTime angle to x, y and z each frame, so the
		// object tumbles instead of spinning on one axis.
		transform.Rotate(global::UnityEngine.Vector3.one * global::UnityEngine.Time.deltaTime * draai);
	}
}

[System.Serializable]
public partial class RotateForward : global::UnityEngine.MonoBehaviour
{
	public RotateForward()
	{
		this.draai = 60;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Transform.Rotate takes degrees, so scaling by deltaTime turns the object draai degrees
		// per second about its local z axis.
		transform.Rotate(global::UnityEngine.Vector3.forward * global::UnityEngine.Time.deltaTime * draai);
	}
}

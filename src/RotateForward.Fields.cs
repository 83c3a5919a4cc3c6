public partial class RotateForward
{
	/// <summary>
	/// Degrees turned per second.
	/// </summary>
	public float draai;
}

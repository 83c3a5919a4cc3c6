public partial class RotateRight
{
	/// <summary>
	/// Degrees turned per second.
	/// </summary>
	public float draai;
}

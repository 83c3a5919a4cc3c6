public partial class RotateUniform
{
	/// <summary>
	/// Degrees turned per second.
	/// </summary>
	public float draai;
}

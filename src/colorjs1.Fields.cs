public partial class colorjs1
{
	/// <summary>
	/// In the menu scene, the colorjs1 object is named Soft Light and carries a Light component.
	/// </summary>
	public global::UnityEngine.Light lt;
}

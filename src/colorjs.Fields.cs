public partial class colorjs
{
	/// <summary>
	/// In the menu scene, Scenes gives the colorjs object, named Light, a Light component.
	/// </summary>
	public global::UnityEngine.Light lt;
}

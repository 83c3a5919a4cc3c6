public partial class colortime
{
	public global::UnityEngine.Color colorStart;
	public global::UnityEngine.Color colorEnd;
	public float duration;
	/// <summary>
	/// In the menu scene, the Renderer on colortime's Planet object gets the planet material.
	/// </summary>
	public global::UnityEngine.Renderer rend;
}

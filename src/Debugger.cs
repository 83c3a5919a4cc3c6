using UnityEngine;

/// <summary>
/// Debug overlay that a DataGame may hold.
/// </summary>
public class Debugger : MonoBehaviour {
}

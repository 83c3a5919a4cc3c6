using UnityEngine;

/// <summary>
/// Marks a Quaternion that the Inspector shows as Euler angles; no behaviour at run time.
/// </summary>
public class QuaternionToVectorProperty : PropertyAttribute {
}

/*
 * Rotates this object each frame by the negated LeanTouch twist.
 */
using UnityEngine;
using Lean;

public class SimpleRotateScale : MonoBehaviour
{
	protected virtual void LateUpdate()
	{
		LeanTouch.RotateObject(transform, LeanTouch.TwistDegrees * -1.0f, null);
	}
}

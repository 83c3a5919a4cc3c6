/*
 * Serializable placement data pairing a position with a rotation.
 */
using System;
using UnityEngine;
using LitJson;

[Serializable]
public class Anchor {
  public Vector3 position;
  [QuaternionToVectorProperty]
  public Quaternion rotation;
}

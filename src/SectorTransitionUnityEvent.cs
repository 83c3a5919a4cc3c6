using UnityEngine.Events;

/// <summary>
/// Raised with the sector and true when the ship enters it, false when it leaves.
/// </summary>
[System.Serializable]
public class SectorTransitionUnityEvent : UnityEvent<Sector, bool> {
}

using UnityEngine;

/// <summary>
/// The patrol that CodeActivation switches off once the player comes near.
/// </summary>
[System.Serializable]
public class PatrolBehavior : MonoBehaviour
{
}

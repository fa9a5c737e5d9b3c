using UnityEngine;

[System.Serializable]
public class SniperEnemyAI : MonoBehaviour
{
	// While set, the close-range enemies stand frozen.
	[System.NonSerialized]
	public static bool enemiesStop;
}

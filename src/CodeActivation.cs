/*
 * Each frame, once the player comes within ZombiActivation of the enemy, patrol is turned off and
 * the AI script turned on.
 */
using UnityEngine;

[System.Serializable]
public class CodeActivation : MonoBehaviour
{
	public PatrolBehavior patrolScript;
	public StaticEnemyAI AIscript;
	
	public Transform enemy;
	public Transform player;
	
	public float ZombiActivation = 10;
	
	public void Start()
	{
	}
	
	public void Update()
	{
		// The boundary is inclusive, and nothing here re-enables patrol, so the switch stays once
		// made.
		if (Vector3.Distance(player.position, enemy.position) <= ZombiActivation)
		{
			patrolScript.enabled = false;
			AIscript.enabled = true;
		}
	}
}

/*
 * Holds one static flag, which survives level loads.
 */
using UnityEngine;

[System.Serializable]
public class MIniTanksBulletCollision : MonoBehaviour
{
	[System.NonSerialized]
	public static bool isDrawBloodTexture;
}

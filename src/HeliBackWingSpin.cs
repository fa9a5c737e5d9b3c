/*
 * Spins backFan each frame by wingsSpeed degrees per second about x, plus fixed 180-degree turns
 * about y and z.
 */
using UnityEngine;

[System.Serializable]
public class HeliBackWingSpin : MonoBehaviour {
   public GameObject backFan;
   public float wingsSpeed;

   public HeliBackWingSpin() {
      wingsSpeed = 1000;
   }

   public void Update() {
      backFan.transform.Rotate(wingsSpeed*Time.deltaTime, 180, 180);
   }

   public virtual void Main() {}
}

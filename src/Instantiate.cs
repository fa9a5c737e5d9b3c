/*
 * Keeps one tracked zombieNew copy at PointofInt: it is spawned in Start and respawned whenever it
 * is gone.
 */
using UnityEngine;

[System.Serializable]
public class Instantiate : MonoBehaviour {
   public Transform PointofInt;
   public Rigidbody zombieNew;
   public Rigidbody zombieClone;
   public Rigidbody zombieClone1;

   public void Start() {
      zombieClone = (Rigidbody)Instantiate(zombieNew, PointofInt.position, PointofInt.rotation);
   }

   public void Update() {
      Rigidbody zombie = zombieClone;
      // Unity's == treats a destroyed object as null, so destroying the tracked zombie triggers a
      // respawn.
      if (zombieClone == null) {
         zombie = zombieClone = (Rigidbody)Instantiate(zombieNew, PointofInt.position, PointofInt.rotation);
      }
      if (zombie == null) {
         Instantiate(zombieNew, PointofInt.position, PointofInt.rotation);
      }
   }

   public virtual void Main() {}
}

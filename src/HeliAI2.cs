/*
 * Eases the object each frame toward a point verticalDistance below target and sets two static
 * flags, shared by every instance, on timers: heliArrival holds from Start until 5 seconds later,
 * and heliEnemiesJumpOut turns true at 11 seconds.
 */
using UnityEngine;

[System.Serializable]
public class HeliAI2 : MonoBehaviour {
   public float verticalDistance;
   public float maxMovementSpeed;
   public Transform target;
   [System.NonSerialized]
   public static bool heliArrival;
   [System.NonSerialized]
   public static bool heliEnemiesJumpOut;

   public void Start() {
      heliArrival = true;
      // Invoke looks methods up by their name string, so renaming these targets breaks the calls.
      Invoke("EnemiesJumpOut", 11);
      Invoke("heliReadyToFly", 5);
      Invoke("ShouldInstantiateHeliEnemy", 5);
   }

   public void Update() {
      var v = target.position-transform.position;
      v.y = v.y-verticalDistance;
      // The step is proportional to the distance, but no longer than the speed-capped step.
      transform.position = transform.position + Vector3.ClampMagnitude(v, maxMovementSpeed)*Time.deltaTime*0.28f;
   }

   public virtual void heliReadyToFly() {
      heliArrival = false;
   }

   public virtual void EnemiesJumpOut() {
      heliEnemiesJumpOut = true;
   }

   public virtual void ShouldInstantiateHeliEnemy() {}

   public virtual void Main() {}
}

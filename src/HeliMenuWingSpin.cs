using UnityEngine;

[System.Serializable]
public class HeliMenuWingSpin : MonoBehaviour {
   public GameObject backFan;
   public GameObject topfan;
   public float wingsSpeed;
   public Transform target;
   public float verticalDistance;
   public float maxMovementSpeed;

   public HeliMenuWingSpin() {
      wingsSpeed = 1000;
   }

   public void Update() {
      // Same hover-follow as HeliAI2: aim verticalDistance above the target and take the smaller
      // of the proportional and the speed-capped step.
      var v = target.position-transform.position;
      v.y = v.y-verticalDistance;
      transform.position = transform.position + Vector3.ClampMagnitude(v, maxMovementSpeed)*Time.deltaTime*0.28f;
      // The menu tail rotor spins about X only, with no extra turns.
      backFan.transform.Rotate(wingsSpeed*Time.deltaTime, 0, 0);
      topfan.transform.Rotate(0, 0, wingsSpeed*Time.deltaTime);
   }

   public virtual void Main() {}
}

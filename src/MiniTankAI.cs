/*
 * Turns the tank and fires bursts at the player while the game is unpaused, the player's health is
 * above zero and the player is within attackDist. Update steers the rotation each frame and calls
 * BulletFire once Time.time passes stopMiniTankFireing; BulletFire spaces shots by fireRate and
 * counts them into bursts.
 */
using System;
using UnityEngine;

[Serializable]
public class MiniTankAI : MonoBehaviour
{
    public Transform bullet;
    public Transform bulletPosition;
    public AudioClip enemyAudio;
    private float nextFire;
    private float fireRate = 0.2f;
    private float bulletSpeed = 70f;
    public float attackDist;
    public Transform playerForDist;
    private int stopMiniTankFireing;
    private int countBullets;
    private bool isMachineFire;
    public GameController SPlayerRotation;

    public virtual void Update()
    {
        if (!GameController.isPause)
        {
            if (Vector3.Distance(playerForDist.position, transform.position) < attackDist)
            {
                if (GameController.playerHealth > 0)
                {
                    Vector3 playerPosition = GameObject.Find("Player").transform.position;
                    Vector3 eulerRotation =
                        Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(transform.position - playerPosition), 2*Time.deltaTime)
                            .eulerAngles;
                    // Only the yaw from the slerp is kept; pitch is pinned at 270 and roll at 0.
                    eulerRotation.x = 270;
                    eulerRotation.z = 0;
                    transform.rotation = Quaternion.Euler(eulerRotation);
                    if (Time.time > stopMiniTankFireing)
                        Invoke("BulletFire", 0);
                }
            }
        }
    }

	public virtual void BulletFire ()
	{
		if (Time.time > nextFire)
		{
			isMachineFire = true;
			Transform bulletInstance = UnityEngine.Object.Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
			// Velocity is along the tank's local Y axis at 170 units per second.
			bulletInstance.rigidbody.velocity = transform.TransformDirection(new Vector3(0, bulletSpeed+100, 0));
			Physics.IgnoreCollision(bulletInstance.collider, collider, true);
			UnityEngine.Object.Destroy(bulletInstance.gameObject, 2.5f);
			nextFire = Time.time+fireRate;
			countBullets = countBullets+1;
			// After the fifteenth shot the count resets and firing stops until Time.time exceeds
			// the truncated time three seconds on: at 10.7 that is 13, a 2.3-second pause.
			if (countBullets > 14)
			{
				countBullets = 0;
				stopMiniTankFireing = (int)(3+Time.time);
				isMachineFire = false;
			}
		}
	}

    public virtual void Main()
    {
    }
}

/*
 * Drives a melee enemy each frame. It freezes when enemies are halted, when the game is paused or
 * when it is beyond activation range. Outside attack range it turns and runs toward the player,
 * and inside that range it stands and attacks. Update picks one branch per frame and hands the
 * close case to Attack, which raycasts at the player and lowers GameController.playerHealth on a
 * hit. Attack sounds arrive through delayed Invoke calls, and a per-instance flag keeps only one
 * pending at a time. The static flags are shared by every instance, so any enemy can set or clear
 * them.
 */
using UnityEngine;

[System.Serializable]
public class StaticEnemyAI : MonoBehaviour
{
	
	
		
	public AnimationClip runAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;
	public AudioClip enemyAudio;

	float fireRate = 0.2f;
	float nextFire;
	float bulletSpeed = 10.0f;
	int stopMiniTankFireing;
	int countBullets;
	bool isMachineFire;
	
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;
	public AudioClip enemyDie1;
	public AudioClip enemyDie2;
	[System.NonSerialized]
	public static int enemyActivationDistance = 100;
	public Transform player;
	public Transform model;
	Transform _me;
	
	/// <summary>
	/// These feed the activation check, while _me and player feed the attack-range check, so the
	/// two tests can measure between different points.
	/// </summary>
	public Transform enemyForDist;
	public Transform playerForDist;

	public Transform checkHitByEnemy;

	/// <summary>
	/// Keeps the inspector speed so Update can restore it after the close-range branch sets
	/// localSpeed to 0.
	/// </summary>
	float tempspeed;

	/// <summary>
	/// World units per second; each frame moves localSpeed * Time.deltaTime, e.g. 5 at 60 fps is
	/// about 0.083 units.
	/// </summary>
	public float localSpeed = 5;
	public float attackDist = 5;
	float time;
	float alpha;
	
	bool isZombieHit;
	bool isZombieRun;
	[System.NonSerialized]
	public static bool isZombieHitPlayer;
	[System.NonSerialized]
	public static bool isDrawBloodTexture;

	public GameController PlayerPropertiesVar;
	
		
	public virtual void Start ()
	{
		gameObject.rigidbody.useGravity = true;
		tempspeed = localSpeed;

		if(!_me)
			_me = transform;
		
		// Attack loops for as long as the enemy stays in range; idle plays once after the player
		// dies.
		model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation[idleAnim.name].wrapMode = WrapMode.Once;

	}
	
	public virtual void Update ()
	{
		
		//if enemy have to stop when pause
		if(SniperEnemyAI.enemiesStop){

			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			model.animation.Stop ();
			
		}
		else if(GameController.isPause){
			
			model.animation.Stop ();
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		else if (GameController.playerHealth <= 0) {
					
			model.animation.Stop (attackAnim.name);
			model.animation.Play (idleAnim.name);
		} else if (Vector3.Distance (playerForDist.position, enemyForDist.position) <= enemyActivationDistance) {
			
						rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
		
			if (!(model.animation.IsPlaying ("hit1")) || !(model.animation.IsPlaying ("hit2")) || !(model.animation.IsPlaying ("fallBack")) || !(model.animation.IsPlaying ("fallToFace"))) { 

								rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

						}
			// While a hit or fall animation plays, the body is frozen in place and the tank-bullet
			// blood flag is cleared.
			if ((model.animation.IsPlaying ("hit1")) || (model.animation.IsPlaying ("hit2")) || (model.animation.IsPlaying ("fallBack")) || (model.animation.IsPlaying ("fallToFace"))) {
								
							rigidbody.constraints = RigidbodyConstraints.FreezeAll;

				MIniTanksBulletCollision.isDrawBloodTexture=false;
			}
						if (!(Vector3.Distance (_me.position, player.position) <= attackDist)) {
								gameObject.rigidbody.useGravity = true;
								if (!(model.animation.IsPlaying ("hit1"))&& !(model.animation.IsPlaying ("hit2")) && !(model.animation.IsPlaying ("fallBack")) && !(model.animation.IsPlaying ("fallToFace"))) {
						
										model.animation.Stop (attackAnim.name);
										localSpeed = tempspeed;
										isZombieHitPlayer = false;
										// Slerp at 9 * deltaTime eases the facing toward the
										// player; the next line keeps only yaw so the model never
										// tilts.
										model.rotation = Quaternion.Slerp (model.rotation, Quaternion.LookRotation (player.position - model.position), Time.deltaTime * 9);
										model.eulerAngles = new Vector3 (0, model.eulerAngles.y, 0);
										Vector3 forward = model.TransformDirection (0, 0, localSpeed);
										// MovePosition steps through the physics engine, so
										// colliders block the enemy.
										rigidbody.MovePosition (rigidbody.position + forward * Time.deltaTime);
							
									
										model.animation.Play (runAnim.name);
					if (!(isZombieRun)) {
						isZombieRun = true;
						// Attack clears isZombieRun, so every return to chasing schedules
						// ZombieRun again.
						Invoke ("ZombieRun", 0.5f);
					}
				}
			} else if (Vector3.Distance (_me.position, player.position) <= attackDist) { 	

				// With speed 0, the forward step inside Attack moves nothing, and the enemy only
				// turns.
				localSpeed = 0;
				if ((model.animation.IsPlaying ("hit1")) || (model.animation.IsPlaying ("hit2")) || (model.animation.IsPlaying ("fallBack")) || (model.animation.IsPlaying ("fallToFace"))) {
										model.animation.Stop (attackAnim.name);				
								}
				Attack ();

				rigidbody.constraints = RigidbodyConstraints.FreezeAll;

			} else {
								model.animation [attackAnim.name].layer = -1;
								localSpeed = tempspeed;
						}
		} else {
		  
		  	rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
					
	}

	public virtual void Attack ()
	{
		
		if (Time.time > stopMiniTankFireing) { 
			if ((model.animation.IsPlaying ("fallBack")) || (model.animation.IsPlaying ("fallToFace")) || (model.animation.IsPlaying ("hit1")) || (model.animation.IsPlaying ("hit2"))) {
				
				return;
			
				}

			}

		model.animation.Play (attackAnim.name);

	

		gameObject.rigidbody.useGravity = true;
				
		// Layer 1 outranks the run clip on layer 0, so playing run below does not stop the attack,
		// and the attack shows over it.
		model.animation [attackAnim.name].layer = 1;
		
		model.rotation = Quaternion.Slerp (model.rotation, Quaternion.LookRotation (player.position - model.position), Time.deltaTime * 9);
		model.eulerAngles = new Vector3 (0, model.eulerAngles.y, 0);
		Vector3 forward = model.TransformDirection (0, 0, localSpeed);
		rigidbody.MovePosition (rigidbody.position + forward * Time.deltaTime);
		
		model.animation.Play (runAnim.name);
		isZombieRun = false;
		if (!(isZombieHit)) {
				
			isZombieHit = true;
			// ZombieHitPlayer clears isZombieHit, which limits each enemy to one attack sound per
			// 1.2 s.
			Invoke ("ZombieHitPlayer", 1.2f);
		}
		
		
		if (model.animation.IsPlaying (attackAnim.name)) {
		
		
			Vector3 dirPlayer = player.position - this.transform.position;
			RaycastHit zombieHit = new RaycastHit ();

			// The ray starts 0.5 units above this object's pivot and has no length limit, so the
			// first collider in the player's direction decides.
			if (Physics.Raycast (this.transform.position + new Vector3 (0, 0.5f, 0), dirPlayer, out zombieHit)) {
			
				if (zombieHit.collider.tag == "Player1") {

					isDrawBloodTexture = true;
					// Damage applies on every frame the ray hits: at 60 fps, 0.5 per frame is 30
					// health per second.
					GameController.playerHealth -= 0.5f;
				}
				isZombieHitPlayer = true;
				Vector3 vectorToHit = zombieHit.point - this.transform.position;
				Vector3 reflecVect = Vector3.Reflect (vectorToHit, zombieHit.normal);
		
				Debug.DrawLine (this.transform.position, zombieHit.point, Color.red);
		
				Debug.DrawRay (zombieHit.point, reflecVect, Color.green);
		
				if (!isZombieHit) {
			
					isZombieHit = true;
					Invoke ("ZombieHitPlayer", 1);
				}
			}
		}
	}

	public virtual void ZombieHitPlayer ()
	{
		int attack = Random.Range (0, 2);//returns either 0 or 1,so this gives idea how to randomly switch between the available audioclips(2) audioclip
	
		if (attack == 0) {

			audio.PlayOneShot (zombieAttack1, 2.0f);//volume 2
		} else {
			audio.PlayOneShot (zombieAttack2, 2.0f);
		}
		isZombieHit = false;
		
	}

		public virtual void ZombieRun ()
		{
		}

		public virtual void PlayerHit ()
		{
			audio.PlayOneShot (playerHit1, 2.0f);
		}
	
	public virtual void ForDrawingBloodTexture(){
		
		// The flag is static, so clearing it hides the blood overlay no matter which enemy set it.
		isDrawBloodTexture=false;
	}
	
	public virtual AudioSource PlayAudioClip( AudioClip clip, Vector3 position, float volume){
		
		// The temporary object places the sound at the given position and is destroyed after
		// clip.length seconds, so the returned source lasts only that long.
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = (AudioSource) go.AddComponent (typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.minDistance = 20f;
		source.Play ();
		audio.PlayOneShot (clip,2.0f);
		
		//'the clip is played and destroyed after its completion'
		Destroy (go, clip.length);
		return source;
	}
}

/*
 * Drives a melee enemy that chases the player and damages them while in range. Update picks a
 * state each frame: frozen when paused or when the player is farther than enemyActivationDistance,
 * idle once the player's health is gone, otherwise it moves the model toward the player or, within
 * attackDist, stops and calls Attack. Attack raycasts toward the player to drain the shared
 * playerHealth and uses Invoke with guard flags to space out sounds and flame effects.
 */
using System;
using UnityEngine;

[Serializable]
public class StaticSandbagEnemyAI : MonoBehaviour
{
    public AnimationClip walkAnim;
    public AnimationClip runAnim;
    public AnimationClip pointingGunAnim;
    public AnimationClip fireStandingAnim;
    public AnimationClip fireWalkingAnim;
    public AnimationClip fireRunningAnim;
    public AnimationClip fireSittingAnim;
    public AnimationClip fromStandToSquatAnim;
    public AnimationClip fromSquatToStandAnim;
    public AnimationClip dyingonBackAnim;
    public AnimationClip dyingOnBeltAnim;
    public AnimationClip idleAnim;
    public AnimationClip attackAnim;
    public AudioClip zombieFootStep;
    public AudioClip zombieAttack1;
    public AudioClip zombieAttack2;
    public AudioClip playerHit1;
    public AudioClip playerHit2;
    public Transform player;
    public Transform model;
    /// <summary>
    /// Cached transform used for distance checks; Start fills it only when unset.
    /// </summary>
    private Transform _me;
    public Transform enemyForDist;
    public Transform playerForDist;
    public Transform checkHitByEnemy;
    public Transform flamePos;
    /// <summary>
    /// Holds the configured localSpeed so it can be restored after the attack branch sets
    /// localSpeed to 0.
    /// </summary>
    private float tempspeed;
    public float localSpeed = 5f;
    public float attackDist = 5;
    private float time;
    private float alpha;
    private bool isZombieHit;
    private bool isZombieRun;
    [NonSerialized]
    public static bool isZombieHitPlayer;
    public bool isDrawBloodTexture;
    public Texture bloodTexture;
    public GameObject flame;
    public GameController PlayerPropertiesVar;
    private float damage = 0.5f;
    [NonSerialized]
    public static int enemyActivationDistance = 30;

    public virtual void Start()
    {
        player = GameObject.Find("Player").transform;
        tempspeed = localSpeed;
        if (!_me)
            _me = transform;

        model.animation[walkAnim.name].wrapMode = WrapMode.Loop;
        model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
        model.animation[idleAnim.name].wrapMode = WrapMode.Once;

        // Loaded from Resources, replacing any texture set in the inspector.
        bloodTexture = (Texture) Resources.Load("damage", typeof(Texture));
    }

    public virtual void Update()
    {
        if (GameController.isPause)
        {
            model.animation.Stop();
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
            if (!(GameController.playerHealth > 0))
        {
            model.animation.Stop(attackAnim.name);
            model.animation.Play(idleAnim.name);
        }
        else
            if (!(Vector3.Distance(playerForDist.position, enemyForDist.position) > enemyActivationDistance))
        {
            if (!model.animation.IsPlaying("Daying_on_belt")
                   || !model.animation.IsPlaying("Daying_on_back")
                   || !model.animation.IsPlaying("MG_Die_on_back")
                   || !model.animation.IsPlaying("MG_Die_on_back"))
                rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            // Runs after the line above so that, while a dying clip plays, full freezing overrides
            // the rotation-only freeze.
            if (model.animation.IsPlaying("Daying_on_belt")
                || model.animation.IsPlaying("Daying_on_back")
                || model.animation.IsPlaying("MG_Die_on_back")
                || model.animation.IsPlaying("MG_Die_on_back"))
                rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            if (!(Vector3.Distance(_me.position, player.position) <= attackDist))
            {
                if (!model.animation.IsPlaying("Daying_on_belt")
                    && !model.animation.IsPlaying("Daying_on_back")
                    && !model.animation.IsPlaying("MG_Die_on_back")
                    && !model.animation.IsPlaying("MG_Die_on_back"))
                {
                    model.animation.Stop(attackAnim.name);
                    rigidbody.transform.localPosition =
                        new Vector3(rigidbody.transform.localPosition.x, 0, rigidbody.transform.localPosition.z);
                    // Restores the speed zeroed during the attack branch.
                    localSpeed = tempspeed;
                    isZombieHitPlayer = false;
                    // The model turns toward the player at a rate of nine times the frame time,
                    // then loses pitch and roll so it only yaws.
                    model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime*9);
                    model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
                    Vector3 fwd = model.TransformDirection(0, 0, localSpeed);
                    // MovePosition advances localSpeed units per second along the model's forward
                    // axis: 5 units per second at 0.02 seconds per frame is 0.1 units per step.
                    rigidbody.MovePosition(
                        rigidbody.position + fwd*Time.deltaTime);
                    model.animation.Play(runAnim.name);
                    // isZombieRun lets only one ZombieRun call be queued per chase; Attack clears
                    // it.
                    if (!isZombieRun)
                    {
                        isZombieRun = true;
                        Invoke("ZombieRun", 0.5f);
                    }
                }
            }
            else
            {
                if (Vector3.Distance(_me.position, player.position) <= attackDist)
                {
                    // Zero speed makes the move step inside Attack leave the position unchanged.
                    localSpeed = 0;
                    if (model.animation.IsPlaying("Daying_on_belt")
                        || model.animation.IsPlaying("Daying_on_back")
                        || model.animation.IsPlaying("MG_Die_on_back")
                        || model.animation.IsPlaying("MG_Die_on_back"))
                        model.animation.Stop(attackAnim.name);
                    Attack();
                    // Set after Attack, so the body stays fully frozen while the enemy is in
                    // range.
                    rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                }
                else
                {
                    model.animation[attackAnim.name].layer = -1;
                    localSpeed = tempspeed;
                }
            }
        }
        else
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
    }

    public virtual void Attack()
    {
        // No attack while a dying clip or the hit1 clip plays.
        if (model.animation.IsPlaying("Daying_on_belt")
            || model.animation.IsPlaying("Daying_on_back")
            || model.animation.IsPlaying("hit1"))
        {
            return;
        }
        else
        {
            model.animation.Play(attackAnim.name);
            // Spark reschedules itself every 25 seconds, so it is queued only when none is pending.
            if (!IsInvoking("Spark"))
                Invoke("Spark", 0.5f);
            // On layer 1 the attack clip keeps playing when runAnim is started below, since Play
            // with its default mode stops only clips on the same layer.
            model.animation[attackAnim.name].layer = 1;
            model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime*9);
            model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
            Vector3 fwd = model.TransformDirection(0, 0, localSpeed);
            rigidbody.MovePosition(
                rigidbody.position + fwd*Time.deltaTime);
            model.animation.Play(runAnim.name);
            isZombieRun = false;
            if (model.animation.IsPlaying(attackAnim.name))
            {
                Vector3 fwdHit = player.position - transform.position;
                RaycastHit hit = new RaycastHit();
                // The ray starts 0.5 units above the enemy's origin and points at the player; only
                // a first hit tagged Player or MainCamera costs health.
                if (Physics.Raycast(transform.position + new Vector3(0, 0.5f, 0), fwdHit, out hit))
                {
                    switch (hit.collider.tag)
                    {
                        case "Player":
                            // Health drops 0.4 per frame while the attack clip plays, e.g. 24 per
                            // second at 60 frames per second.
                            GameController.playerHealth -= 0.4f;
                            break;
                        case "MainCamera":
                            GameController.playerHealth -= 0.4f;
                            break;
                    }
                    // Set for a hit on any collider, whatever its tag.
                    isZombieHitPlayer = true;
                    Vector3 direction = hit.point - transform.position;
                    Vector3 reflected = Vector3.Reflect(direction, hit.normal);
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    Debug.DrawRay(hit.point, reflected, Color.green);
                    // isZombieHit limits attack sounds to one per second; ZombieHitPlayer clears
                    // it after playing.
                    if (!isZombieHit)
                    {
                        isZombieHit = true;
                        Invoke("ZombieHitPlayer", 1);
                    }
                }
            }
        }
    }

    public virtual void ZombieHitPlayer()
    {
        // Range with ints excludes the upper bound, so attack is 0 or 1, choosing each clip with
        // even odds.
        int attack = UnityEngine.Random.Range(0, 2);
        if (attack == 0)
        {
            audio.PlayOneShot(zombieAttack1, 2);
        }
        else
        {
            audio.PlayOneShot(zombieAttack2, 2);
        }
        isZombieHit = false;
    }

    public virtual void ZombieRun()
    {
    }

    public virtual void PlayerHit()
    {
        audio.PlayOneShot(playerHit1, 2);
    }

    public virtual void ForDrawingBloodTexture()
    {
        isDrawBloodTexture = false;
    }

    public virtual void Spark()
    {
        GameObject flame_instance = (GameObject) GameObject.Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
        // The flame copy is destroyed after a near-zero delay, so it appears only briefly.
        GameObject.Destroy(flame_instance, 0.00000007f);
        print("Spark");
        // Each call queues the next, so once started the flame repeats every 25 seconds.
        Invoke("Spark", 25);
    }

    public virtual void Main()
    {
    }
}

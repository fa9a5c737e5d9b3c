/*
 * Tracks hit points and reacts to hits: Damage lowers HealthLeft and adds a point to the shared
 * score, then plays a hit clip or, at zero or below, runs the one-time death sequence and calls
 * the camera's GameController.
 */
using System;
using UnityEngine;

[Serializable]
public class Health : MonoBehaviour
{
    public float HealthLeft = 100;
    private bool Alive = true;
    private GameController GC;

    public virtual void Start()
    {
        GC = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameController>();
    }

    public virtual void Update()
    {
    }

    public virtual void Damage(float DmgLvl)
    {
        HealthLeft = HealthLeft - DmgLvl;
        ++GameController.Score;
        // Alive keeps the death branch to a single run; later hits only lower HealthLeft and add
        // score.
        if (HealthLeft <= 0 && Alive) {
            KillZombie();
            GC.kill();
        }
        else if (Alive) {
            gameObject.animation["hit2"].wrapMode = WrapMode.Once;
            gameObject.animation.Play("hit2", PlayMode.StopAll);
        }
    }

    public virtual void animationplay()
    {
        if (!gameObject.animation.isPlaying)
            gameObject.animation.Play("attack2");

        gameObject.animation["attack2"].wrapMode = WrapMode.ClampForever;
        gameObject.animation.Play("attack2", PlayMode.StopAll);
    }

    private void KillZombie()
    {
        Alive = false;
        gameObject.animation["fallBack"].layer = 12;
        gameObject.animation["fallBack"].wrapMode = WrapMode.Once;
        gameObject.animation.Play("fallBack", PlayMode.StopAll);
        GameObject.Destroy(gameObject, 0.8f);
        // A killing hit thus adds two points, one in Damage and one here.
        ++GameController.Score;
    }
    
    public virtual void Main()
    {
    }
}

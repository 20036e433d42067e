/*
 * Drives one pooled zombie: it follows the player through the AI character controller, tells the
 * animator when it is close enough to attack, and handles damage, death and reuse. Start caches
 * components and the starting health, death delay, hit distance and speed, which Reset restores.
 * FixedUpdate keeps the target in step with Menu.player, runs distance checks while alive and
 * sinks the body after death; Dead reports the loss to Manager, and touching a "Finish" trigger
 * resets the enemy and hands it back to Manager.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class Enemy : MonoBehaviour
{

    public float health = 1.0f;
    public side Side = side.Right;
    public int scorePayOut = 10;
    /// <summary>
    /// Seconds after death before the body starts sinking.
    /// </summary>
    private float deadTime = 3.0f;
    public bool dead;
    private float dTimeReset;
    public bool closeToPlayer;

    private float ResetHealth;

    private Transform player;
    private Player playerScript;

    public ZombieType Type;

    public float hitDistance = 3.0f;
    private float hitDistReset;

    public Animator animator;

    public float dist;

    private UnityStandardAssets.Characters.ThirdPerson.AICharacterControl Controler;


    private UnityEngine.NavMeshAgent navAgent;

    public Manager gameManager;

    public GameObject Blood;

    public bool Jumped;
    private float resetSpeed;

    public AudioClip[] DeathSounds;
    public AudioClip[] Taunts;

    private AudioSource e_audio;

    // Use this for initialization
    void Start()
    {
        player = Menu.player.transform;
        playerScript = Menu.player;
        animator = GetComponent<Animator>();
        gameManager = Manager.Instance;
        Controler = GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>();
        // These saved values are what Reset and ResetHitDistance put back when the enemy is
        // reused.
        ResetHealth = health;
        dTimeReset = deadTime;
        hitDistReset = hitDistance;
        navAgent = GetComponent<UnityEngine.NavMeshAgent>();
        resetSpeed = navAgent.speed;
        Controler.target = player;
        Jumped = false;
        e_audio = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        // Dead clears player and Menu.player may be swapped, so both cases refetch the reference
        // every physics step.
        if (player == null || player != Menu.player.transform)
        {
            player = Menu.player.transform;
            playerScript = Menu.player;
        }
        if(Controler.target == null || Controler.target != player)
        {
            Controler.target = player;
        }

        animator.SetBool("PlayerDead", playerScript.GetDead()); // check to see if player is dead



        if (!dead)
        {
            // Either this check or TakeDamage calls Dead, and the dead flag then keeps it from
            // running twice.
            if (health <= 0.0f && !dead)
            {
                Dead(true);

                return;
            }

            Vector3 myPos;
            myPos = transform.position;



            dist = Vector3.Distance(player.position, myPos); // check distance between enemy and player

            if (Type != ZombieType.Jumper) // if not jumper
            {
                if (dist <= 1.0f) // if close to player
                {
                    CloseToPlayer(true); // close to player hit animation
                }
                else
                {
                    CloseToPlayer(false);
                }
            }
            else if (Type == ZombieType.Jumper)
            {
                // A Jumper first triggers its close-range state at 6 units and sets Jumped, then
                // uses the same 1-unit range as other types until Reset clears Jumped.
                if (!Jumped)
                {
                    if (dist <= 6.0f)
                    {
                        CloseToPlayer(true);
                        Jumped = true;
                    }
                    else
                    {
                        CloseToPlayer(false);
                    }
                }
                else
                {
                    if (dist <= 1.0f) // if close to player
                    {
                        CloseToPlayer(true); // close to player hit animation
                    }
                    else
                    {
                        CloseToPlayer(false);
                    }
                }
            }

        }
        else
        {
            // Time.deltaTime inside FixedUpdate is the fixed step, so deadTime counts down in
            // seconds; after 3 seconds the body drops 0.02 units each physics step.
            deadTime -= 1 * Time.deltaTime;
            if (deadTime <= 0.0f)
            {
                transform.position += Vector3.up * -0.02f;
            }
        }
    }

    void Dead(bool isDead)
    {
        dead = isDead;
        // Cancels a running Downend so it cannot re-enable movement on a dead enemy.
        StopAllCoroutines();
        player = null;
        Controler.target = null;
        Controler.enabled = (false);
        navAgent.enabled = (false);
        GetComponent<Rigidbody>().isKinematic = (true);
        GetComponent<Collider>().isTrigger = (true);
        // The integer Range excludes 2, so Death_Anim is 0 or 1.
        animator.SetFloat("Death_Anim", Random.Range(0, 2));
        animator.SetTrigger("Dead");
        PlayRandom(DeathSounds, 0.5f);
        gameManager.DeleteFromList(transform, Side);
        gameManager.DeletedZombie();
        gameManager.DeleteSpecial(Type);
    }

    /// <summary>
    /// Jumped and hitDistance go back too, so a reused Jumper can jump again.
    /// </summary>
    public void Reset()
    {
        dead = false;
        health = ResetHealth;
        deadTime = dTimeReset;
        Controler.enabled = (true);
        navAgent.enabled = (true);
        GetComponent<Rigidbody>().isKinematic = (false);
        GetComponent<Collider>().isTrigger = (false);
        navAgent.speed = resetSpeed;
        Jumped = false;
        hitDistance = hitDistReset;
    }

    public side GetSide()
    {
        return Side;
    }

    public ZombieType GetZType()
    {
        return Type;
    }

    public void TakeDamage(int dam)
    {
        // Example: health 3 and dam 1 leaves 2, so a Reviver goes down; health 1 and dam 1 leaves
        // 0 and calls Dead.
        health -= dam;
        if (Blood)
        {
            Instantiate(Blood, transform.position, transform.rotation);
        }
        if (Type == ZombieType.Reviver && health > 0)
            StartCoroutine("Downend");
        if (health <= 0.0f && !dead)
        {

            Dead(true);
        }
    }

    /// <summary>
    /// Down for 2 seconds with hit distance and speed zeroed, then movement and physics are
    /// switched off for 3 more seconds before everything is restored, 5 seconds in all.
    /// </summary>
    IEnumerator Downend() // if taken damaged while revier asleep puts the animation down then up
    {
        animator.SetBool("Down", true);
        hitDistance = 0;
        SetSpeed(0);
        yield return new WaitForSeconds(2);
        Controler.enabled = (false);
        navAgent.enabled = (false);
        GetComponent<Rigidbody>().isKinematic = (true);
        GetComponent<Collider>().isTrigger = (true);
        yield return new WaitForSeconds(3);
        animator.SetBool("Down", false);
        SetSpeed(resetSpeed);
        ResetHitDistance();
    }

    public void AT()
    {
        // Passes this enemy to the player's damage handler.
        playerScript.TakeDamage(this);
    }

    public int GetScorePayout()
    {
        return scorePayOut;
    }

    void CloseToPlayer(bool Close)
    {
        animator.SetBool("Close To Player", Close);
    }

    void ResetHitDistance()
    {
        hitDistance = hitDistReset;
        Controler.enabled = (true);
        navAgent.enabled = (true);
        GetComponent<Rigidbody>().isKinematic = (false);
        GetComponent<Collider>().isTrigger = (false);
    }

    void SetSpeed(float speed)
    {
        navAgent.speed = speed;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == ("Finish"))
        {
            Reset();
            // Reset runs first so the enemy returns to the manager already at full health.
            gameManager.AddBackToList(Type, gameObject);
        }
    }

    public void TauntE()
    {
        PlayRandom(Taunts, 1.0f);
    }

    // AUDIO PLAY CALLS FOLLOW
    void PlayAudio(AudioClip Clip)
    {
            e_audio.clip = Clip;
            e_audio.Play();
    }

    void PlayAudio(AudioClip Clip, float fvolume)
    {
        e_audio.clip = Clip;
        e_audio.volume = fvolume;
        e_audio.Play();
    }

    /// <summary>
    /// The overloads without volume keep whatever volume and pitch were last set, such as the 0.5
    /// used for death sounds.
    /// </summary>
    void PlayRandom(AudioClip[] Clips)
    {
        e_audio.clip = Clips[Random.Range(0, Clips.Length)];
        e_audio.Play();
    }

    void PlayRandom(AudioClip[] Clips, float fvolume)
    {
        // Integer Range excludes Clips.Length, so any index is valid, but an empty array throws;
        // pitch varies between 0.95 and 1.05.
        e_audio.clip = Clips[Random.Range(0, Clips.Length)];
        e_audio.volume = fvolume;
        e_audio.pitch = Random.Range(0.95f, 1.05f);
        e_audio.Play();
    }

}

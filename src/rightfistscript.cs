/*
 * Moves the boss's right hand according to the camera's bossphase. In phase 1, while smash is set,
 * the hand is raised, trails the "smashpos" object at a distance-based speed and triggers a smash
 * animation every smashrate seconds. Otherwise it returns to origpos. In phase 2 it faces the
 * player, swaps between two positions every moverate seconds and fires a projectile every
 * spawnrate seconds. In phase 3 it plays an explosion sound and deactivates itself.
 */
using UnityEngine;

using UnityEngine.UI;


public class rightfistscript : MonoBehaviour
{
    private GameObject player;
    private GameObject head;

    private float speed;
    [HideInInspector]
    public bool smash;
    [HideInInspector]
    public bool smashedatleastonce;
    /// <summary>
    /// Static, so every instance shares it. startsmash clears it, endsmash sets it, and it is
    /// cleared whenever smash is off.
    /// </summary>
    public static bool rightfollowplayer;
    [HideInInspector]
    public float nextsmash;
    private float smashrate;
    [HideInInspector]
    public bool smashing;

    private float spawnrate;
    private float nextspawn;

    private float moverate;
    private float nextmove;

    public Sprite smashhand;
    public Sprite shoothand;
    public GameObject hand;

    public Transform origpos;
    private Transform shoothandselpos;
    public Transform shoothandpos;
    public Transform shoothandpos1;

    public Transform projspawnpos;
    public GameObject projectile;

    // Start is called before the first frame update
    void Start()
    {
        // Phase 1 tracks the "smashpos" object. Phase 2 replaces this with the "Player" object.
        player = GameObject.FindGameObjectWithTag("smashpos");
        head = GameObject.FindGameObjectWithTag("head");
        speed = 50.0f;
        // Time.time must pass 3 seconds before the first smash can trigger.
        nextsmash = 3.0f;
        smashrate = 3.0f;
        smash = false;

        hand.GetComponent<Animator>().SetBool("raisehand", false);
        rightfollowplayer = false;
        smashedatleastonce = false;

        smashing = false;


        nextspawn = 0.0f;
        spawnrate = 0.18f;
        shoothandselpos = shoothandpos;

        moverate = 3.7f;
        nextmove = 0.0f;
        
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().bossphase == 1)
        {
            // Phase 1 keeps pushing these times forward. After the switch to phase 2, the first
            // projectile comes 0.89 s later and the first position swap 3.7 s later.
            nextspawn = Time.time + 0.89f;
            nextmove = Time.time + moverate;

            hand.GetComponent<SpriteRenderer>().sprite = smashhand;

            if (smash)
            {
                hand.GetComponent<Animator>().SetBool("raisehand", true);
                hand.GetComponent<SpriteRenderer>().sortingOrder = 3;
                if (Time.time > nextsmash)
                {
                    // The same time is written to the left fist, so both wait the same interval
                    // before the next smash.
                    nextsmash = Time.time + smashrate;
                    GameObject.FindGameObjectWithTag("leftfist").GetComponent<leftfistscript>().nextsmash = nextsmash;
                    hand.GetComponent<Animator>().SetTrigger("smash");
                }
                else if (rightfollowplayer)
                {
                    // Distance is measured at the fist's own height. The fist moves at 50 units
                    // per second when at least 5 away, 16 when within 2, and 30 in between. At 3.5
                    // away and 60 frames per second, it moves 0.5 units per frame.
                    if (Vector3.Distance(transform.position, new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z)) >= 5.0f)
                    {
                        float movement = speed * Time.deltaTime;
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z), movement);
                    }
                    else if (Vector3.Distance(transform.position, new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z)) <= 2.0f)
                    {
                        float movement = (speed - 34.0f) * Time.deltaTime;
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z), movement);
                    }
                    else
                    {
                        float movement = (speed - 20.0f) * Time.deltaTime;
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z), movement);

                    }
                }
            }
            else
            { 
                // Resting clears following. Following resumes only through endsmash after the next
                // smash.
                smashedatleastonce = false;
                hand.GetComponent<SpriteRenderer>().sortingOrder = 2;
                hand.GetComponent<Animator>().SetBool("raisehand", false);
                rightfollowplayer = false;
                if (Vector3.Distance(transform.position, origpos.position) >= 0.1f)
                {
                    // Returns home at full speed, stopping within 0.1 of origpos.
                    float movement = speed * Time.deltaTime;
                    transform.position = Vector3.MoveTowards(transform.position, origpos.position, movement);
                }
            
            }        
        }

        else if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().bossphase == 2)
        {

            hand.GetComponent<Animator>().SetBool("raisehand", false);
            player = GameObject.FindGameObjectWithTag("Player");
            hand.GetComponent<SpriteRenderer>().sprite = shoothand;

            Vector3 targetPosition = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
            transform.LookAt(targetPosition);

            if (Time.time > nextmove)
            {
                // Toggles between the two positions. Starting from shoothandpos, the first swap
                // goes to shoothandpos1.
                shoothandselpos = shoothandselpos == shoothandpos ? shoothandpos1 : shoothandpos;
                nextmove = Time.time + moverate;
            }
            if (Vector3.Distance(transform.position, shoothandselpos.position) >= 0.1f)
            { 
                float movement = (speed - 20.0f) * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, shoothandselpos.position, movement);
            }

            if (Time.time > nextspawn)
            {

                // Spawned with no rotation. The projectile aims itself at the player in its own
                // Start.
                Instantiate(projectile, projspawnpos.position, Quaternion.identity);
                nextspawn = Time.time + spawnrate;
                soundmanagerscript.playsound("bossproj");
            }

            

        }
        else if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().bossphase == 3)
        {
            // Deactivating the object stops Update, so the sound plays only once on entering phase
            // 3.
            soundmanagerscript.playsound("bodypartexplosion");
            gameObject.SetActive(false);
        }

    }
}

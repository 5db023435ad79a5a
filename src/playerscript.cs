/*
 * Drives the player character. Input comes from the keyboard on every platform except Android,
 * where it comes from the cross-platform virtual joystick and buttons. Update turns the input into
 * a normalized direction, keeps the player facing the object tagged "enemy", starts dodge and
 * shoot animations, and runs the end-of-game overlay. FixedUpdate then applies Rigidbody velocity
 * from that direction. Several private methods have no caller in this class and are reached by
 * name from outside it, for example by animation events. They set and clear the dashing and
 * shooting flags that gate movement and input. The health manager's playerdead flag and won stop
 * input, movement and damage.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class playerscript : MonoBehaviour
{
    private float speed;
    private float rotationspeed;
    private Rigidbody rb;
    private Animator anim;
    /// <summary>
    /// The current frame's input. x is strafe and z is forward/back. Normalization leaves it either
    /// zero or of length 1. Update rewrites it every frame and FixedUpdate reads it.
    /// </summary>
    [HideInInspector]
    public Vector3 direction;

    private float slashrate;
    private float nextslash;
    private bool slashing;
    private bool slashleft;

    /// <summary>
    /// Set by a dodge press or by smash recovery, and cleared by enddash or recoverfromsmashend.
    /// While it is set, movement, further dodges and shooting are refused. The idle branch of
    /// movement also stops zeroing velocity, so the dash keeps its speed.
    /// </summary>
    private bool dashing;
    private float sidedashforce;
    private float backdashforce;
    private float dodgerate;
    private float nextdodge;

    private bool hassword;
    private float distancebetween;

    /// <summary>
    /// Minimum gap in seconds between shots. nextfire holds the earliest Time.time at which a new
    /// shot may start.
    /// </summary>
    private float firerate;
    private float nextfire;
    /// <summary>
    /// Set when a shot starts and cleared by arrowshot or recoverfromsmashstart. While it is set,
    /// the player cannot move, dodge or start another shot.
    /// </summary>
    private bool shooting;
    public GameObject arrow;
    public Transform arrowspawnpoint;

    public GameObject finalpanel;
    public GameObject damagepanel;
    private Camera cam;

    private GameObject enemy;
    /// <summary>
    /// The sprite material's starting colour, which changecolour restores after the red hit flash.
    /// </summary>
    private Color matcolor;
    private Color damagedcolor;

    /// <summary>
    /// Public so another script can end the fight as a win. Once it is true, input, movement and
    /// damage are ignored and the final panel fades in.
    /// </summary>
    [HideInInspector]
    public bool won;
    public GameObject finalwinnerpanel;

    public GameObject tutorial;

    private float horizontal;
    private float vertical;

    public Sprite shootunpressed;
    public Sprite shootpressed;
    public Sprite dodgeunpressed;
    public Sprite dodgepressed;
    public GameObject shootbutton;
    public GameObject dodgebutton;

    // Start is called before the first frame update
    void Start()
    {
        // Forward and back dashes both scale by backdashforce. Side dashes use sidedashforce,
        // which movement raises to 35.6 once the player strafes.
        sidedashforce = 29.0f;
        backdashforce = 23.0f;
        dodgerate = 0.42f;
        nextdodge = 0.0f;
        dashing = false;
        hassword = true;

        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        speed = 100.0f;
        rotationspeed = 40.0f;

        nextfire = 0.0f;
        firerate = 0.1f;

        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        shooting = false;

        // Captured before any hit can tint the sprite, so this is the untinted colour.
        matcolor = gameObject.GetComponent<SpriteRenderer>().material.color;
        damagedcolor = new Color(Color.red.r, Color.red.g, Color.red.b, 1);
        damagepanel.SetActive(false);

        won = false;
        finalwinnerpanel.SetActive(false);

        // The tutorial only appears off Android, and the first shot hides it.
        if (Application.platform != RuntimePlatform.Android)
        {
            tutorial.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Picks the input source once per frame. Dodge and shoot checks must run after the axes
        // are read because they test direction, and direction is built from the axes below, so the
        // dodge sees the previous frame's direction.
        if (Application.platform != RuntimePlatform.Android)
        {
            horizontal = Input.GetAxisRaw("Horizontal");
            vertical = Input.GetAxisRaw("Vertical");

            PCdodge();
            PCshoot();
        }
        else
        {
            horizontal = CrossPlatformInputManager.GetAxisRaw("Horizontal");
            vertical = CrossPlatformInputManager.GetAxisRaw("Vertical");

            MobileDodge();
            MobileShoot();
        }
        // Normalizing makes diagonal keys (1,0,1) give (0.707,0,0.707), so forward speed on a
        // diagonal is 70.7 rather than 100. Very small joystick tilts become length 1 too.
        direction = new Vector3(horizontal, 0, vertical).normalized;
       
        // Searched by tag every frame. When no enemy exists, the player keeps its last rotation
        // and strafing does not orbit.
        enemy = GameObject.FindGameObjectWithTag("enemy");
        if (enemy != null)
        {
            // The target uses the player's own height, so LookAt only turns the player about the
            // vertical axis and never tilts it.
            Vector3 targetPosition = new Vector3(enemy.transform.position.x, transform.position.y, enemy.transform.position.z);
            transform.LookAt(targetPosition);
        }

        // The game-over branch is the same for a loss and a win. Only this branch restarts the
        // scene.
        if(GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().playerdead == true || won)
        {
            if(finalpanel.GetComponent<Image>().color.a < 100)
            {
                // Adds 0.007 alpha per frame. Starting from 0, full opacity takes about 143
                // frames, roughly 2.4 seconds at 60 frames per second.
                float transparency = finalpanel.GetComponent<Image>().color.a + 0.007f;
                finalpanel.GetComponent<Image>().color = new Color(finalpanel.GetComponent<Image>().color.r, finalpanel.GetComponent<Image>().color.g, finalpanel.GetComponent<Image>().color.b, transparency);
            }
            // Stops the camera's second audio source on every frame that the game is over.
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().source2.Stop();
            if(Input.GetKeyDown(KeyCode.E))
            {
                Application.Quit();
            }
            // Restarts by reloading the active scene. On mobile this tests the dodge button as
            // held rather than newly pressed, so holding dodge at the moment of death reloads
            // immediately.
            if(Input.GetKeyDown(KeyCode.Space) || CrossPlatformInputManager.GetButton("dodge"))
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                Application.Quit();
            }
        }


        
    }

    /// <summary>
    /// Velocity is applied here in the physics step, using the direction cached by the last Update.
    /// </summary>
    void FixedUpdate()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            PCmovement();
        }
        else
        {
            Mobilemovement();
        }
    }

    void dashforward()
    {
        // The player stays on the "dodging" layer until enddash moves it back to "Player". The
        // dodge press has already set dashing, so this method leaves it alone.
        gameObject.layer = LayerMask.NameToLayer("dodging");
        rb.velocity = transform.forward * backdashforce;
    }

    void dashback()
    {
        gameObject.layer = LayerMask.NameToLayer("dodging");
        dashing = true;
        rb.velocity = -1.0f * transform.forward * backdashforce;
    }

    void dashleft()
    {
        gameObject.layer = LayerMask.NameToLayer("dodging");
        // The local direction (-1, 0, 0.079) is mostly sideways with a slight forward drift, about
        // 1.003 long. With the starting sidedashforce of 29, the dash speed is about 29.1.
        rb.velocity = transform.TransformDirection(-1.0f, 0.0f, 0.079f) * sidedashforce;
    }
    void dashright()
    {
        gameObject.layer = LayerMask.NameToLayer("dodging");
        rb.velocity = transform.TransformDirection(1.0f, 0.0f, 0.079f) * sidedashforce;
    }
    /// <summary>
    /// Clearing dashing is what re-enables movement, dodge and shooting after a dash.
    /// </summary>
    void enddash()
    {
        gameObject.layer = LayerMask.NameToLayer("Player");
        dashing = false;
    }

    
    /// <summary>
    /// The arrow is spawned at the spawn point and aimed along the player's facing, which Update
    /// keeps pointed at the enemy. Clearing shooting here is the only normal way a shot ends, and
    /// the next one still waits for nextfire.
    /// </summary>
    void arrowshot()
    {
        rb.velocity = new Vector3(0, 0, 0);
        GameObject spawnedarrow;
        spawnedarrow = Instantiate(arrow, arrowspawnpoint.position, Quaternion.identity);
        spawnedarrow.transform.forward = transform.forward;
        shooting = false;
    }

    void startshoot()
    {
        shooting = true;
        rb.velocity = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Freezes the player after being hit by setting dashing and clearing shooting, so no input or
    /// movement happens until recoverfromsmashend.
    /// </summary>
    void recoverfromsmashstart()
    {
        rb.velocity = new Vector3(0, 0, 0);
        dashing = true;
        shooting = false;
    }
    void recoverfromsmashend()
    {
        dashing = false;
        // The layer change is delayed 0.187 s, so the player stays on "Playersmashed" briefly
        // after control returns.
        Invoke("rechangelayer", 0.187f);
    }

    private void OnCollisionEnter(Collision col)
    {

        // Fists only hurt in boss phase 1, and only while that fist's smashing flag is set. The
        // fist is told apart by the object's name, and its state is read through its own tag.
        if (col.gameObject.tag == "fist"&& GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().bossphase == 1)
        {
            if (col.gameObject.name == "monster right fist" && GameObject.FindGameObjectWithTag("rightfist").GetComponent<rightfistscript>().smashing)
            {
                playerdamage();
                // Each source passes its own pair to changehealthamounts: fists 15, hand and face
                // projectiles 10, and plain projectiles 4.
                GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().changehealthamounts(-15.0f, 15.0f);
                soundmanagerscript.playsound("playerhit");
            }
            else if (col.gameObject.name == "monster left fist" && GameObject.FindGameObjectWithTag("leftfist").GetComponent<leftfistscript>().smashing)
            {
                playerdamage();
                GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().changehealthamounts(-15.0f, 15.0f);
                soundmanagerscript.playsound("playerhit");
            }
      
        }
       
        if (col.gameObject.tag == "projectile")
        {
            playerdamage();
            GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().changehealthamounts(-4.0f, 4.0f);
            soundmanagerscript.playsound("playerhit");
        }
        if(col.gameObject.tag == "handproj")
        {
            playerdamage();
            GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().changehealthamounts(-10.0f, 10.0f); 
            soundmanagerscript.playsound("playerhit");
        }
        if (col.gameObject.tag == "faceproj")
        {
            playerdamage();
            GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().changehealthamounts(-10.0f, 10.0f);
            soundmanagerscript.playsound("playerhit");
        }
    }

    /// <summary>
    /// The hit effects are skipped once the player is dead or has won. The health change in
    /// OnCollisionEnter is not skipped.
    /// </summary>
    void playerdamage()
    {
        if (!GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().playerdead && !won)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().camerashake();
            Debug.Log("Smashed");
            anim.SetTrigger("warriorsmashed");
            // The layer change is delayed 0.05 s. The player then stays on "Playersmashed" until
            // rechangelayer runs from recoverfromsmashend.
            Invoke("changelayer", 0.05f);
            // A red flash for 0.1 s, with the damage panel shown for the same time.
            gameObject.GetComponent<SpriteRenderer>().color = damagedcolor;
            Invoke("changecolour", 0.1f);
            damagepanel.SetActive(true);
            Invoke("resetdamagepanel", 0.1f);
        }
    }

    void changecolour()
    {
        gameObject.GetComponent<SpriteRenderer>().color = matcolor;
    }
    void changelayer()
    {
        gameObject.layer = LayerMask.NameToLayer("Playersmashed");
    }

    void rechangelayer()
    {
        gameObject.layer = LayerMask.NameToLayer("Player");
    }

    void resetdamagepanel()
    {
        damagepanel.SetActive(false);
    }




    void gameoverwin()
    {
    }

    /// <summary>
    /// Reloads the scene 3 seconds after this is called.
    /// </summary>
    void gameoverloss()
    {
        Invoke("restartloss", 3.0f);
    }
    void restartloss()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    
    void PCdodge()
    {
        // Comparing against exactly 1 means dodging is refused whenever time is paused or scaled.
        if ( Time.timeScale == 1)
        {
            // A dodge requires a non-zero direction, so standing still never dodges.
            if (Input.GetKeyDown(KeyCode.X) && !dashing && direction.magnitude != 0 && hassword && !shooting)
            {
                if (!GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().playerdead && !won)
                {
                    hassword = true;
                    dashing = true;
                    // The sideways component wins whenever it is non-zero. Up-right
                    // (0.707,0,0.707) therefore dashes right, and forward or back are only chosen
                    // for pure vertical input.
                    if (direction.x > 0)
                    {
                        anim.SetTrigger("dashright");
                    }
                    else if (direction.x < 0)
                    {
                        anim.SetTrigger("dashleft");
                    }
                    else if (direction.z < 0)
                    {
                        anim.SetTrigger("dashback");
                    }
                    else if (direction.z > 0)
                    {
                        anim.SetTrigger("dashforward");
                    }
                }
            }
        }
    }

    void PCshoot()
    {
        if(Time.timeScale == 1)
        {
            // GetKey fires while Z is held. Repeat shots are paced by the shooting flag clearing
            // in arrowshot and by the 0.1 s nextfire gap.
            if (Input.GetKey(KeyCode.Z) && Time.time > nextfire && !dashing && !shooting)
            {
                if (!GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().playerdead && !won)
                {

                    shooting = true;
                    anim.SetTrigger("shoot");
                    nextfire = Time.time + firerate;
                    rb.velocity = new Vector3(0, 0, 0);
                    soundmanagerscript.playsound("arrowsound");
                    if (tutorial.activeSelf)
                    {
                        tutorial.SetActive(false);
                    }
                }
            }
        }
    }
    
    void PCmovement()
    {
        // Because direction is either zero or length 1, the 0.1 threshold in effect only rejects
        // zero input.
        if (direction.magnitude >= 0.1f && !dashing && !shooting && !GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().playerdead && !won)
        {
            if (direction.z != 0)
            {
                anim.SetBool("moving", true);
                anim.SetBool("strafeleft", false);
                anim.SetBool("straferight", false);
                // Only z drives velocity, along the player's facing. Full forward input gives 100
                // units per second toward the enemy. Sideways motion comes from the orbit below,
                // not from velocity.
                rb.velocity = transform.forward * speed * direction.z;
            }
            else
            {
                // Pure strafing zeroes velocity, so the RotateAround orbit is the only thing
                // moving the player.
                rb.velocity = new Vector3(0, 0, 0);
            }
            if (direction.x != 0)
            {
                if (direction.x > 0 && direction.z == 0)
                {
                    anim.SetBool("straferight", true);
                    anim.SetBool("strafeleft", false);
                    anim.SetBool("moving", false);
                }
                else if (direction.x < 0 && direction.z == 0)
                {
                    anim.SetBool("strafeleft", true);
                    anim.SetBool("straferight", false);
                    anim.SetBool("moving", false);
                }
                // Once set, this stays raised for the rest of the scene and strengthens all later
                // side dashes.
                sidedashforce = 35.6f;
                if (enemy != null)
                    transform.RotateAround(enemy.transform.position, new Vector3(0, -1.0f * direction.x * Time.deltaTime, 0), 0.21f);
            }
        }

        
        else
        {
            // Velocity is zeroed only when not dashing, so a dash keeps its speed until enddash.
            if(!dashing)
            { 
                rb.velocity = new Vector3(0, 0, 0);
                anim.SetBool("moving", false);
                anim.SetBool("strafeleft", false);
                anim.SetBool("straferight", false);
            }
        }
    }



    void MobileDodge()
    {
        if (Time.timeScale == 1)
        {
            if (CrossPlatformInputManager.GetButtonDown("dodge") && !dashing && direction.magnitude != 0 && hassword && !shooting)
            {
                if (!GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().playerdead && !won)
                {
                    dodgebutton.GetComponent<Image>().sprite = dodgepressed;
                    hassword = true;
                    dashing = true;
                    // The larger component wins, and ties go to forward or back. For example,
                    // (0.6,0,0.8) dashes forward and (0.8,0,-0.6) dashes right.
                    if (direction.x > 0 && Mathf.Abs(direction.x) > Mathf.Abs(direction.z))
                    {
                        anim.SetTrigger("dashright");
                    }
                    else if (direction.x < 0 && Mathf.Abs(direction.x) > Mathf.Abs(direction.z))
                    {
                        anim.SetTrigger("dashleft");
                    }
                    else if (direction.z < 0 && Mathf.Abs(direction.z) >= Mathf.Abs(direction.x))
                    {
                        anim.SetTrigger("dashback");
                    }
                    else if (direction.z > 0 && Mathf.Abs(direction.z) >= Mathf.Abs(direction.x))
                    {
                        anim.SetTrigger("dashforward");
                    }

                }
            }
        }
        // The button sprite resets on release even when the dodge itself was refused.
        if(CrossPlatformInputManager.GetButtonUp("dodge"))
        {
            dodgebutton.GetComponent<Image>().sprite = dodgeunpressed;
        }
    }

    void MobileShoot()
    {
        if (Time.timeScale == 1)
        {
            // GetButton fires while the button is held, so holding it keeps shooting with the same
            // pacing as the keyboard.
            if ((CrossPlatformInputManager.GetButton("shoot")) && Time.time > nextfire && !dashing && !shooting)
            {
                if (!GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().playerdead && !won)
                {
                    shootbutton.GetComponent<Image>().sprite = shootpressed;
                    shooting = true;
                    anim.SetTrigger("shoot");
                    nextfire = Time.time + firerate;
                    rb.velocity = new Vector3(0, 0, 0);
                    soundmanagerscript.playsound("arrowsound");
                    if(tutorial.activeSelf)
                    {
                        tutorial.SetActive(false);
                    }
                }

            }
        }
        if(CrossPlatformInputManager.GetButtonUp("shoot"))
        {
            shootbutton.GetComponent<Image>().sprite = shootunpressed;
        }
    }

    void Mobilemovement()
    {
        if (direction.magnitude >= 0.1f && !dashing && !shooting && !GameObject.FindGameObjectWithTag("healthmanager").GetComponent<healthbarscripts>().playerdead && !won)
        {
            if (direction.z != 0)
            {
                // The forward animation plays only when z dominates, but velocity still comes from
                // z. A tilt of (0.8,0,0.6) shows the strafe animation while moving forward at 60.
                if (Mathf.Abs(direction.z) >= Mathf.Abs(direction.x))
                {
                    anim.SetBool("moving", true);
                    anim.SetBool("strafeleft", false);
                    anim.SetBool("straferight", false);
                }
                
                rb.velocity = transform.forward * speed * direction.z;
            }
            else
            {
                rb.velocity = new Vector3(0, 0, 0);
            }
            if (direction.x != 0)
            {
                // A strict greater-than here matches the tie rule used by MobileDodge, so a tied
                // diagonal animates as forward movement.
                if (direction.x > 0 && Mathf.Abs(direction.x) > Mathf.Abs(direction.z))
                {
                    anim.SetBool("straferight", true);
                    anim.SetBool("strafeleft", false);
                    anim.SetBool("moving", false);
                }
                else if (direction.x < 0 && Mathf.Abs(direction.x) > Mathf.Abs(direction.z))
                {
                    anim.SetBool("strafeleft", true);
                    anim.SetBool("straferight", false);
                    anim.SetBool("moving", false);
                }
                sidedashforce = 35.6f;
                if (enemy != null)
                    transform.RotateAround(enemy.transform.position, new Vector3(0, -1.0f * direction.x * Time.deltaTime, 0), 0.21f);
            }
        }
        else
        {
            if (!dashing)
            {
                rb.velocity = new Vector3(0, 0, 0);
                anim.SetBool("moving", false);
                anim.SetBool("strafeleft", false);
                anim.SetBool("straferight", false);
            }
        }
    }
}

/*
 * Moves and arms the boss's left fist in each phase read from the camera script. In phase 1 it
 * either chases the smashpos object and smashes on a timer shared with the right fist, or returns
 * to origpos when not chosen. Phase 2 uses the shooting sprite and faces the player, alternating
 * between two stations while firing. Phase 3 plays an explosion sound and disables the fist.
 * bossscript and the animation callbacks set smash and the static leftfollowplayer.
 */
using UnityEngine;

public class leftfistscript : MonoBehaviour {

	private GameObject player;
	private GameObject head;
	private float speed;

	[HideInInspector]
	public bool smash;

	[HideInInspector]
	public bool smashedatleastonce;
	/// <summary>
	/// Static, so other scripts set it without a reference; every left fist shares one value.
	/// </summary>
	public static bool leftfollowplayer;

	[HideInInspector]
	public float nextsmash;
	private float smashrate;

	[HideInInspector]
	public bool smashing;

	[HideInInspector]
	public bool charging;

	private float spawnrate;
	private float nextspawn;

	private float moverate;
	private float nextmove;
	private Transform shoothandselpos;

	public Transform shoothandpos;
	public Transform shoothandpos1;

	public Sprite smashhand;
	public Sprite shoothand;
	public GameObject hand;
	public Transform origpos;
	public GameObject projectile;
	public Transform projspawnpos;

	// Use this for initialization
	void Start () {

		// In phase 1 the fist chases the smashpos object; phase 2 swaps in the Player.
		player = GameObject.FindGameObjectWithTag ("smashpos");
		head = GameObject.FindGameObjectWithTag ("head");

		speed = 50.0f;
		nextsmash = 3.0f;
		smashrate = 3.0f;
		smash = false;
		hand.GetComponent<Animator> ().SetBool ("raisehand", false);
		leftfollowplayer = false;
		smashedatleastonce = true;
		smashing = false;
		charging = false;

		nextspawn = 0.0f;
		spawnrate = 0.18f;

		shoothandselpos = shoothandpos;
		moverate = 3.7f;
		nextmove = 0.0f;

	}
	
	// Update is called once per frame
	void Update () {

		if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase == 1) {
			// Both timers are pushed ahead every phase-1 frame, so phase 2's first shot comes 0.89
			// s and first move 3.7 s after it begins.
			nextspawn = Time.time + 0.89f;
			nextmove = Time.time + moverate;

			hand.GetComponent<SpriteRenderer> ().sprite = smashhand;

			if (smash) {
				hand.GetComponent<Animator> ().SetBool ("raisehand", true);
				hand.GetComponent<SpriteRenderer> ().sortingOrder = 3;
				if(Time.time > nextsmash){
					nextsmash = Time.time + smashrate;
					// Copying the time to the right fist keeps both fists on one 3 s cadence, so
					// switching sides cannot bring an instant second smash.
					GameObject.FindGameObjectWithTag ("rightfist").GetComponent<rightfistscript> ().nextsmash = nextsmash;
					hand.GetComponent<Animator>().SetTrigger("smash");
				} else if (leftfollowplayer == true) {
					// Chase speed eases with distance: 50 units/s at 5 or more, 30 between 2 and
					// 5, and 16 within 2.
					if (Vector3.Distance (transform.position, new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z)) >= 5.0f) {
						float step = speed * Time.deltaTime;
						transform.position = Vector3.MoveTowards (this.transform.position, new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z), step);
					} else if (Vector3.Distance (transform.position, new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z)) <= 2.0f) {
						float step = (speed - 34.0f) * Time.deltaTime;
						transform.position = Vector3.MoveTowards (this.transform.position, new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z), step);
					} else {
						float step = (speed - 20.0f) * Time.deltaTime;
						transform.position = Vector3.MoveTowards (this.transform.position, new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z), step);
					}
				}
			} else {
				// A fist not chosen clears its landed flag, lowers its hand and glides home at 50
				// units/s.
				smashedatleastonce = false;
				hand.GetComponent<Animator> ().SetBool ("raisehand", false);
				hand.GetComponent<SpriteRenderer> ().sortingOrder = 2;
				leftfollowplayer = false;
				if (Vector3.Distance (transform.position, origpos.position) >= 0.1f) {
					float step = speed * Time.deltaTime;
					transform.position = Vector3.MoveTowards (transform.position, origpos.position, step);
				}

			}
		} else if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase == 2) {

			hand.GetComponent<Animator>().SetBool("raisehand", false);
			player = GameObject.FindGameObjectWithTag ("Player");
			hand.GetComponent<SpriteRenderer>().sprite = shoothand;
			Vector3 targetPosition = new Vector3 (player.transform.position.x, this.transform.position.y, player.transform.position.z);
			transform.LookAt (targetPosition);

			if (Time.time > nextmove) {
				// Swaps stations every 3.7 s and moves toward the chosen one at 30 units/s.
				shoothandselpos = shoothandselpos == shoothandpos ? shoothandpos1 : shoothandpos;
				nextmove = Time.time + moverate;
			}

			if (Vector3.Distance (transform.position, shoothandselpos.position) >= 0.1f) {
				float step = (speed - 20.0f) * Time.deltaTime;
				transform.position = Vector3.MoveTowards (transform.position, shoothandselpos.position, step);
			}

			// Fires about 5.5 projectiles a second, one every 0.18 s.
			if (Time.time > nextspawn) {
				Instantiate (projectile, projspawnpos.position, Quaternion.identity);
				nextspawn = Time.time + spawnrate;
				soundmanagerscript.playsound ("bossproj");
			}

		} else if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().bossphase == 3){
			// Disabling the object stops Update, so the sound plays once.
			soundmanagerscript.playsound ("bodypartexplosion");
			this.gameObject.SetActive (false);
		}

	}
}

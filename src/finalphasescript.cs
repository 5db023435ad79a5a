/*
 * Drives the head's final phase. Before phase 3 the object rides along with headpos. In phase 3 it
 * shows the boss shadow, glides to finalphasepos, then fires a burst of paired projectiles. Next
 * it drops hand projectiles on the player while the head is faded and on another layer, then
 * triggers the head's shoot animation. The stage counters are cleared only by resetactions, which
 * headscript calls, so the cycle repeats; everything stops once the head is dead.
 */
using UnityEngine;

public class finalphasescript : MonoBehaviour {

	public Transform headpos;
	public Transform finalphasepos;
	public Transform spawnpos;
	public Transform spawnpos1;
	public GameObject projectile;
	public GameObject bossshadow;
	public GameObject head;
	public GameObject handproj;

	private float speed;

	private GameObject player;
	private float nextspawn;
	private float nexthandspawn;

	private float spawnrate;
	private float handspawnrate;
	private int numberofbulletspawns;
	private int numberofhandprojspawns;

	private Color invisible;
	private Color origcolour;

	// Use this for initialization
	void Start () {

		speed = 20.0f;
		bossshadow.SetActive (false);

		nextspawn = 0.0f;
		nexthandspawn = 0.0f;
		spawnrate = 0.15f;
		handspawnrate = 1.3f;
		numberofbulletspawns = 0;
		numberofhandprojspawns = 0;
		player = GameObject.FindGameObjectWithTag ("Player");

		origcolour = head.GetComponent<SpriteRenderer> ().color;
		invisible = new Color (head.GetComponent<SpriteRenderer> ().color.r, head.GetComponent<SpriteRenderer> ().color.g, head.GetComponent<SpriteRenderer> ().color.b, 0.387f);
	}
	
	// Update is called once per frame
	void Update () {

		if (head.GetComponent<headscript> ().dead == true) {
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().source2.Stop ();
			return;
		}

		if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase < 3) {
			transform.position = headpos.position;
			// This keeps nextspawn 4 s ahead, so the first pair can fire no sooner than 4 s after
			// phase 3 begins.
			nextspawn = Time.time + 4.0f;
		} else if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase == 3) {

			bossshadow.SetActive(true);
			// The object moves only while both counters are under their limits; once the cycle has
			// run, the else branch runs even away from finalphasepos.
			if (Vector3.Distance (transform.position, finalphasepos.position) >= 0.1f && numberofbulletspawns < 20 && numberofhandprojspawns < 7) {
				float step = speed * Time.deltaTime;
				transform.position = Vector3.MoveTowards (transform.position, finalphasepos.position, step);
			} else {
				// Stage one fires 20 pairs 0.15 s apart, about 3 s of fire. Holding nexthandspawn
				// 2 s ahead starts the hand stage 2 s after the last pair.
				if (numberofbulletspawns < 20 && numberofhandprojspawns < 5) {
					nexthandspawn = Time.time + 2.0f;

					if (Time.time > nextspawn) {
						GameObject spawnedproj = Instantiate (projectile, spawnpos.position, Quaternion.identity);
						spawnedproj.GetComponent<projectilescript> ().speed = 67.0f;
						GameObject spawnedproj1 = Instantiate (projectile, spawnpos1.position, Quaternion.identity);
						spawnedproj1.GetComponent<projectilescript> ().speed = 67.0f;
						numberofbulletspawns++;
						nextspawn = Time.time + spawnrate;
						soundmanagerscript.playsound ("bossproj");
					} 
						
				} else if (numberofhandprojspawns < 5) {
					head.GetComponent<SpriteRenderer> ().color = invisible;
					head.layer = LayerMask.NameToLayer ("monsterheadinvisible");
					// Five hands come 1.3 s apart, each placed at the player's ground position and
					// turned toward the head.
					if(Time.time > nexthandspawn){
						numberofhandprojspawns ++;
						GameObject projhand = Instantiate (handproj, new Vector3(player.transform.position.x, 0.0f, player.transform.position.z), Quaternion.identity);

						Vector3 targetPosition = new Vector3(head.transform.position.x, projhand.transform.position.y, head.transform.position.z);	
						projhand.transform.LookAt(targetPosition);
						nexthandspawn = Time.time + handspawnrate;
					}
				}else {
					// With both stages done, the timers stay 2 s ahead, the head returns to its
					// hittable layer and its own colour, and shoot fires every frame until
					// resetactions zeroes the counters.
					nextspawn = Time.time + 2.0f;
					nexthandspawn = Time.time + 2.0f;
					head.layer = LayerMask.NameToLayer ("monsterhead");
					if (head.GetComponent<SpriteRenderer> ().color == invisible)
						head.GetComponent<SpriteRenderer> ().color = origcolour;
					head.GetComponent<Animator> ().SetTrigger ("shoot");
				}
			}
				

		}

	}
		

	public void resetactions(){

		numberofbulletspawns = 0;
		numberofhandprojspawns = 0;

	}






}

/*
 * Runs the boss head. It wakes and tracks the player in phase 1, takes arrow hits that flash it
 * and drain boss health, and in phase 3 marks itself dead when boss health reaches zero. Death is
 * a chain of timed Invoke calls: 2 s after death, openeyes shakes the camera, swaps the background
 * giants' sprites and flags the player as won. Three seconds later the final win panel appears.
 * launchheadproj fires at the last look target, and resetactionsofhead restarts finalphasescript's
 * attack cycle.
 */
using UnityEngine;

public class headscript : MonoBehaviour {

	private GameObject player;
	private Animator anim;

	public GameObject finaldeathpanel;
	public GameObject headproj;
	public Sprite giantwitheyesopen;
	public Sprite headiwitheyesopen;

	[HideInInspector]
	public bool lookatplayer;

	private float speed;
	private Vector3 targetPosition;

	private int numberofshotstaken;

	[HideInInspector]
	public bool dead;

	private Color matcolor;
	private Color damagedcolor;

	// Use this for initialization
	void Start () {
	
		dead = false;
		numberofshotstaken = 0;

		player = GameObject.FindGameObjectWithTag ("Player");
		lookatplayer = false;
		anim = GetComponent<Animator> ();
		anim.SetBool ("nondormant", false);
		anim.SetBool ("finalphase", false);
		speed = 200.0f;

		matcolor = gameObject.GetComponent<SpriteRenderer> ().material.color;
		damagedcolor = new Color(Color.red.r, Color.red.g, Color.red.b, 1.0f);

		gameObject.GetComponent<Animator>().SetBool("dead", false);
		finaldeathpanel.SetActive (false);

	}
	
	// Update is called once per frame
	void Update () {
		

		if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase == 1) {
			anim.SetBool ("nondormant", true);
			lookatplayer = true;
		} 

		if (lookatplayer) {
			targetPosition = new Vector3 (player.transform.position.x, this.transform.position.y, player.transform.position.z);
			this.transform.LookAt (targetPosition);
		}

		if(GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript>().bossphase == 3){
			gameObject.tag = "enemy";
			if (GameObject.FindGameObjectWithTag ("healthmanager").GetComponent<healthbarscripts>().bosshealth <=  0.0f){
				dead = true;
				gameObject.GetComponent<Animator>().SetBool("dead", true);
			}
		}

	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "arrow") {
			gameObject.GetComponent<SpriteRenderer> ().color = damagedcolor;
			Invoke ("changecolour", 0.1f);
			numberofshotstaken++;
			// Every hit gives (1.5, -1.5) whatever the phase; from a fresh 50, the 34th hit takes
			// boss health to -1.
			GameObject.FindGameObjectWithTag ("healthmanager").GetComponent<healthbarscripts> ().changehealthamounts (1.5f, -1.5f);
		}
	}

	void changecolour(){

		gameObject.GetComponent<SpriteRenderer>().color = matcolor;

	}

	void launchheadproj(){

		GameObject spawnedheadproj = Instantiate (headproj, this.transform.position, Quaternion.identity);
		// Aims at targetPosition from the last frame the head tracked the player, not at a fresh
		// player position.
		spawnedheadproj.transform.LookAt(targetPosition);
		soundmanagerscript.playsound ("bossfaceproj");

	}	

	void resetactionsofhead(){
		transform.parent.gameObject.GetComponent<finalphasescript> ().resetactions ();
	}

	void death(){
		Invoke ("openeyes", 2.0f);
	}

	void openeyes(){
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().camerashake ();

		foreach (GameObject giantback in GameObject.FindGameObjectsWithTag("backgroundgiant")) {
			giantback.GetComponent<SpriteRenderer> ().sprite = giantwitheyesopen;
			Color unaffectedalpha = giantback.GetComponent<SpriteRenderer> ().color;
			// Keeps each giant's colour but sets its alpha to 0.291.
			giantback.GetComponent<SpriteRenderer> ().color = new Color (unaffectedalpha.r, unaffectedalpha.g, unaffectedalpha.b, 0.291f);
		}


		soundmanagerscript.playsound ("giantsawake");

		GameObject.FindGameObjectWithTag ("Player").GetComponent<playerscript>().won = true;
		Invoke ("activatefinalwinpanel", 3.0f);
	}

	void activatepanel(){
		soundmanagerscript.playsound ("finalwin");
		finaldeathpanel.SetActive (true);
		Invoke ("deactivatepanel", 0.46f);

		// endtime is recorded while the panel flashes on for 0.46 s.
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().endtime = Time.time;
	}

	void deactivatepanel(){
		finaldeathpanel.SetActive (false);
	}

	void activatefinalwinpanel(){
		GameObject.FindGameObjectWithTag ("Player").GetComponent<playerscript>().finalwinnerpanel.SetActive (true);
	}

}

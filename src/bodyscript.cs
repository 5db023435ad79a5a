/*
 * Counts arrow hits on the boss body, flashes it red for 0.1 s and drains boss health by an amount
 * set by the camera script's boss phase. The static hit count also moves the camera to phase 1
 * after the first hit, and bossscript reads it to pick a fist. The body hides itself once phase 3
 * starts.
 */
using UnityEngine;

public class bodyscript : MonoBehaviour {

	[HideInInspector]
	public static int bodyhitcount;

	private GameObject player;
	private Transform playerposindicator;
	public GameObject righthand;
	public GameObject lefthand;

	private Color matcolor;
	private Color damagedcolor;

	// Use this for initialization
	void Start () {

		bodyhitcount = 0;

		player = GameObject.FindGameObjectWithTag("Player");
		playerposindicator = GameObject.FindGameObjectWithTag("playerposidentifier").GetComponent<Transform>();

		matcolor = gameObject.GetComponent<SpriteRenderer> ().material.color;
		damagedcolor = new Color(Color.red.r, Color.red.g, Color.red.b, 1.0f);

	}
	
	// Update is called once per frame
	void Update () {
	
		if (bodyhitcount >= 1 && bodyhitcount <= 3) {
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase = 1;
		}

		if(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().bossphase == 3){
			gameObject.SetActive (false);
		}

	}

	void OnCollisionEnter(Collision col){

		if (col.gameObject.tag == "arrow") {

			bodyhitcount++;
			gameObject.GetComponent<SpriteRenderer> ().color = damagedcolor;
			Invoke ("changecolour", 0.1f);

			// Phase 1 sends (0.9, -0.9) and phase 2 sends (1.5, -1.5), then returns. Any other
			// phase falls through to a zero change and records starttime. The first hit lands
			// while the phase is still 0, because Update only raises it afterwards, so that hit
			// takes this path.
			switch (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase) {
			case 1:
				GameObject.FindGameObjectWithTag ("healthmanager").GetComponent<healthbarscripts> ().changehealthamounts (0.9f, -0.9f);
				return;
			case 2:
				GameObject.FindGameObjectWithTag ("healthmanager").GetComponent<healthbarscripts> ().changehealthamounts (1.5f, -1.5f);
				return;
			}
		
			GameObject.FindGameObjectWithTag ("healthmanager").GetComponent<healthbarscripts> ().changehealthamounts (0.0f, 0.0f);
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().starttime = Time.time;
		}

	}

	void changecolour(){

		gameObject.GetComponent<SpriteRenderer> ().color = matcolor;

	}

}

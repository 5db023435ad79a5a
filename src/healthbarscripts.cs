/*
 * Holds player and boss health, both starting at 50 on a 0–100 scale, and copies them into two UI
 * fill images every frame. Hits report through changehealthamounts, which briefly fades one bar
 * and applies both changes. When boss health reaches zero outside phase 3, the camera's phase
 * advances and both healths refill to 50; in phase 3 the head is marked dead instead. playerdead
 * makes the player death trigger fire only once.
 */
using UnityEngine;
using UnityEngine.UI;


public class healthbarscripts : MonoBehaviour {

	private GameObject player;
	private Image playerhealthbar;
	private Image bosshealthbar;

	[HideInInspector]
	public float playerhealth;
	public float bosshealth;

	private Color playerbarcolour;
	private Color bossbarcolour;
	private Color playerbartransparent; 
	private Color bossbartransparent;


	[HideInInspector]
	public bool playerdead;

	// Use this for initialization
	void Start () {

		playerhealth = 50.0f;
		bosshealth = 50.0f;
	
		playerhealthbar = GameObject.FindGameObjectWithTag ("playerbar").GetComponent<Image> ();
		bosshealthbar = GameObject.FindGameObjectWithTag ("bossbar").GetComponent<Image> ();

		playerbarcolour = playerhealthbar.color;
		bossbarcolour = bosshealthbar.color;

		playerbartransparent = new Color (playerbarcolour.r, playerbarcolour.g, playerbarcolour.b, 0.4f);
		bossbartransparent = new Color (bossbarcolour.r, bossbarcolour.g, bossbarcolour.b, 0.4f);

		player = GameObject.FindGameObjectWithTag ("Player");
		playerdead = false;

	}
	
	// Update is called once per frame
	void Update () {
		
		// 50 shows a half-full bar; health itself is not clamped here, and Image limits fillAmount
		// to 0–1.
		playerhealthbar.fillAmount = playerhealth/100.0f;
		bosshealthbar.fillAmount = bosshealth/100.0f;


		if (bosshealth <= 0.0f) {
			if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase == 3) {
				// In phase 3 headscript retags the head "enemy" and the body is hidden.
				GameObject.FindGameObjectWithTag ("enemy").GetComponent<headscript> ().dead = true;
			} else {
				GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase + 1;
				bosshealth = 50.0f;
				playerhealth = 50.0f;
				soundmanagerscript.playsound ("bodypartexplosion");
			}
		}

		if (playerhealth <= 0.0f && playerdead == false) {
			player.GetComponent<Animator> ().SetTrigger ("dead");
			playerdead = true;
		}
	}

	public void changehealthamounts(float forplayer, float forboss){

		// Only one bar flashes per call: a negative player change wins, otherwise a negative boss
		// change. For example, (0.9, -0.9) fades the boss bar for 0.1 s.
		if (forplayer < 0.0f) {
			playerhealthbar.color = playerbartransparent;
			Invoke ("resetplayerbarcolor", 0.1f);
		} else if (forboss < 0.0f) {
			bosshealthbar.color = bossbartransparent;
			Invoke ("resetbossbarcolor", 0.1f);
		}

		playerhealth = playerhealth + forplayer;
		bosshealth = bosshealth + forboss;
	}

	void resetplayerbarcolor(){
		playerhealthbar.color = playerbarcolour;
	}


	void resetbossbarcolor(){
		bosshealthbar.color = bossbarcolour;
	}

}

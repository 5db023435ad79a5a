/*
 * Decides each frame which fist smashes. It raises one hand, makes it follow the player and lowers
 * the other. Each fist's smashedatleastonce flag lets a hand take over only after the other has
 * landed. One or two body hits force the right fist; in phase 1 the player's x against
 * playerposindicator picks the side.
 */
using UnityEngine;

public class bossscript : MonoBehaviour {

	public Transform playerposindicator;
	public GameObject righthand;
	public GameObject lefthand;

	private GameObject player;

	// Use this for initialization
	void Start () {

		player = GameObject.FindGameObjectWithTag("Player");

	}
	
	// Update is called once per frame
	void Update () {

		// With 1 or 2 body hits and the left fist's smash landed, the right fist takes the attack
		// whatever the phase.
		if(bodyscript.bodyhitcount < 3 && bodyscript.bodyhitcount > 0 && lefthand.GetComponent<leftfistscript>().smashedatleastonce == true){
			righthand.GetComponent<rightfistscript>().smash = true;
			righthand.GetComponent<rightfistscript>().hand.GetComponent<Animator>().SetBool("raisehand", true);
			rightfistscript.rightfollowplayer = true;
			leftfistscript.leftfollowplayer = false;
			lefthand.GetComponent<leftfistscript>().smash = false;
			lefthand.GetComponent<leftfistscript>().hand.GetComponent<Animator>().SetBool("raisehand", false);
		}

		if(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<camerascript>().bossphase == 1){
			// A player at or left of the indicator's x goes to the right fist, and one to its
			// right goes to the left fist. Each branch sets both static follow flags, so only one
			// fist chases at a time.
			if (player.transform.position.x <= playerposindicator.position.x && lefthand.GetComponent<leftfistscript>().smashedatleastonce == true) {
					righthand.GetComponent<rightfistscript> ().smash = true;
					righthand.GetComponent<rightfistscript> ().hand.GetComponent<Animator> ().SetBool ("raisehand", true);
					rightfistscript.rightfollowplayer = true;
					leftfistscript.leftfollowplayer = false;
					lefthand.GetComponent<leftfistscript> ().smash = false;
					lefthand.GetComponent<leftfistscript> ().hand.GetComponent<Animator> ().SetBool ("raisehand", false);
				} else if (player.transform.position.x > playerposindicator.position.x && righthand.GetComponent<rightfistscript> ().smashedatleastonce == true) {
					lefthand.GetComponent<leftfistscript> ().smash = true;
					lefthand.GetComponent<leftfistscript> ().hand.GetComponent<Animator> ().SetBool ("raisehand", true);
					leftfistscript.leftfollowplayer = true;
					rightfistscript.rightfollowplayer = false;
					righthand.GetComponent<rightfistscript> ().smash = false;
					righthand.GetComponent<rightfistscript> ().hand.GetComponent<Animator> ().SetBool ("raisehand", false);
				}
		}
	}

}

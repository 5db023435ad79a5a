/*
 * Supplies the left fist's timed callbacks; each finds the leftfist object by tag and changes its
 * shared state. startsmash marks a smash under way, stops following and turns the left shadow red.
 * smashed marks the smash as landed, shakes the camera and plays a sound. endsmash resumes
 * following and restores the shadow. startcharge and endcharge set the charging flag.
 */
using UnityEngine;

public class leftfistfunctionsscript : MonoBehaviour {

	private Color origcolour;
	private Color smashingcolour;
	private GameObject shadow;

	// Use this for initialization
	void Start () {
		shadow = GameObject.FindGameObjectWithTag ("leftshadow");
		origcolour = shadow.GetComponent<SpriteRenderer> ().color;
		smashingcolour = Color.red;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void startsmash(){

		// After phase 1 the hand draws at sorting order 6 during a smash and at 2 after it.
		if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase > 1) {
			GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript> ().hand.GetComponent<SpriteRenderer> ().sortingOrder = 6;
		}

			GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript>().smashing = true;
			GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript>().smashedatleastonce = false;
			leftfistscript.leftfollowplayer = false;
			shadow.GetComponent<SpriteRenderer> ().color = smashingcolour;
	}

	void endsmash(){

		if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().bossphase > 1) {
			GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript> ().hand.GetComponent<SpriteRenderer> ().sortingOrder = 2;
		}

			leftfistscript.leftfollowplayer = true;
			// smashedatleastonce is true only between smashed and endsmash, the window in which
			// bossscript can switch fists.
			GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript>().smashedatleastonce = false;
			shadow.GetComponent<SpriteRenderer> ().color = origcolour;

	}

	void smashed(){

		GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript>().smashing = false;
		GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript> ().smashedatleastonce = true;
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().camerashake ();
		soundmanagerscript.playsound ("handsmash");

	}

	void startcharge(){

		GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript>().charging = true;
		GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript>().smashing = true;

	}

	void endcharge(){

		GameObject.FindGameObjectWithTag ("leftfist").GetComponent<leftfistscript>().charging = false;

	}


}

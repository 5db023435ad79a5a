/*
 * Gives a hand projectile two hooks: one shakes the camera and plays the smash sound, the other
 * destroys the projectile's parent object.
 */
using UnityEngine;

public class handprojectilescript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void smashed(){

		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<camerascript> ().camerashake ();
		soundmanagerscript.playsound ("handsmash");

	}

	void Stopprojectile(){

		Destroy (this.transform.parent.gameObject, 0.0f);

	}


}

/*
 * Turns the object every frame to face the player on the horizontal plane while the public
 * lookatplayer flag, true from Start, stays set.
 */
using UnityEngine;

public class enemyscript : MonoBehaviour {

	private GameObject player;
	public bool lookatplayer;
	private float lookspeed;

	// Use this for initialization
	void Start () {

		player = GameObject.FindGameObjectWithTag("Player");
		lookatplayer = true;
		lookspeed = 1.0f;
	}

	// Update is called once per frame
	void Update() {

		if (lookatplayer) {

			Vector3 targetPosition = new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z);	
			this.transform.LookAt(targetPosition);
		}

	}

}

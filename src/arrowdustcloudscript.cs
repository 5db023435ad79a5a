/*
 * Keeps a dust cloud turned toward the player on the horizontal plane every frame, and can remove
 * itself at once.
 */
using UnityEngine;

public class arrowdustcloudscript : MonoBehaviour {

	private GameObject player;

	// Use this for initialization
	void Start () {

		player = GameObject.FindGameObjectWithTag("Player");

	}
	
	// Update is called once per frame
	void Update () {

		// Using the cloud's own height keeps LookAt to a turn about the vertical axis, with no
		// tilt.
		Vector3 targetPosition = new Vector3(player.transform.position.x, this.transform.position.y, player.transform.position.z);	
		this.transform.LookAt(targetPosition);

	}

	void removecloud(){

		Destroy(this.gameObject, 0f);

	}




}

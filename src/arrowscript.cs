/*
 * Flies an arrow straight ahead at a fixed speed; on its first collision it spawns a dust cloud
 * one unit above its own position and destroys itself.
 */
using UnityEngine;

public class arrowscript : MonoBehaviour {

	private Rigidbody rb;
	private float speed;

	public GameObject arrowcloud;

	// Use this for initialization
	void Start () {

		rb =  GetComponent <Rigidbody>();
		speed = 500f;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate(){

		// Velocity is overwritten every physics step, so gravity and bounces never build up.
		rb.velocity = transform.forward * speed;

	}

	void OnCollisionEnter(Collision col){

		Instantiate(arrowcloud, new Vector3(transform.position.x, transform.position.y + 1.0f, transform.position.z), Quaternion.identity);
		Destroy(this.gameObject, 0f);

	}

}

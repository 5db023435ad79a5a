/*
 * Sits on the main camera and holds what the other scripts share: the boss phase, the times at
 * which the fight started and ended, and the fight's music. camerashake jolts the camera by small
 * random offsets for a short moment, then puts it back exactly where it stood.
 */
using UnityEngine;

public class camerascript : MonoBehaviour {

	[HideInInspector]
	public int bossphase;
	[HideInInspector]
	public float starttime;
	[HideInInspector]
	public float endtime;

	public AudioSource source2;

	private Vector3 origpos;
	private bool shaking;
	private float shakeend;
	private float shakeduration;
	private float shakeamount;

	// Use this for initialization
	void Start () {

		bossphase = 0;
		starttime = 0.0f;
		endtime = 0.0f;

		shaking = false;
		shakeduration = 0.2f;
		shakeamount = 0.3f;

	}
	
	// Update is called once per frame
	void Update () {

		if (shaking) {
			if (Time.time < shakeend) {
				transform.position = origpos + new Vector3 (Random.Range (-shakeamount, shakeamount), Random.Range (-shakeamount, shakeamount), 0.0f);
			} else {
				transform.position = origpos;
				shaking = false;
			}
		}

	}

	public void camerashake(){

		// A shake that comes during another only makes it last longer, so the camera always returns
		// to where it stood before the first.
		if (!shaking) {
			origpos = transform.position;
			shaking = true;
		}
		shakeend = Time.time + shakeduration;

	}

}

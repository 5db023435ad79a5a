/*
 * Once at start, shows the mobile restart control on Android and the PC restart control on every
 * other platform, hiding the other.
 */
using UnityEngine;

public class finalscorepanelscript : MonoBehaviour {

	public GameObject PCrestart;
	public GameObject Mobilerestart;
	// Use this for initialization
	void Start () {
	
		if (Application.platform != RuntimePlatform.Android) {
			PCrestart.SetActive (true);
			Mobilerestart.SetActive (false);
		} else {
			PCrestart.SetActive (false);
			Mobilerestart.SetActive (true);
		}


	}

	// Update is called once per frame
	void Update () {
	
	}
}

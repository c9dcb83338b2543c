using UnityEngine;
using System.Collections;

public class truckCrash : MonoBehaviour {
	public AudioClip crash;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter (Collision other)
	{
		// Any contact except a "truck"-tagged object plays the crash sound and records game over.
		if (other.transform.tag != "truck") {
			audio.PlayOneShot(crash);
			StartCoroutine(wait());
		}
	}
	IEnumerator wait()
	{
		//wait for it to Finish
		yield return new WaitForSeconds (0.5f);
		
		PlayerPrefs.SetString ("GameOver", "carcrash");
		
	}
}

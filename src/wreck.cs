using UnityEngine;
using System.Collections;

public class wreck : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	void OnCollisionEnter (Collision other)
	{
		// Hitting anything not tagged "Things" or "car" records "pakage" after two seconds.
		if (other.transform.tag == "Things" || other.transform.tag == "car") {
		}
		else
		{
			StartCoroutine(Destroy());
		}
	}

	IEnumerator Destroy()
	{
		yield return new WaitForSeconds(2);
		PlayerPrefs.SetString ("GameOver", "pakage");
	}
}

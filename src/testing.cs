/*
 * After the first trigger contact with a collider tagged Things, waits five seconds, then advances
 * the objective on the levelObjects Objectives component.
 */
using UnityEngine;
using System.Collections;

public class testing : MonoBehaviour {
	[HideInInspector]
	public  bool ChangeOnce = true;

	[HideInInspector]
	public bool once = true;
	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Things"&& ChangeOnce)
		{
			StartCoroutine (Change());
			// Cleared right after the coroutine starts, so later Things contacts start no second
			// one.
			ChangeOnce = false;
		}

	}


	IEnumerator Change()
	{
		yield return new WaitForSeconds(5);
		print ("Am Screwd");
		GameObject.Find("levelObjects").GetComponent<Objectives>().changeObjective();

	}
}

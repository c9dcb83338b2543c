using UnityEngine;

/// <summary>
/// The ship's touch driving on CNControlCamera; play is set when it starts.
/// </summary>
public class touchrace : MonoBehaviour {
	public bool play;
}

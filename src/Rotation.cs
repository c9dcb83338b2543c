using UnityEngine;

/// <summary>
/// The steering wheel; touchRectTexture is its picture, the ship's or the car's.
/// </summary>
public class Rotation : MonoBehaviour {
	public Texture2D touchRectTexture;
}

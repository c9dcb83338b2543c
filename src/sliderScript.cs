/*
 * While a UI button is held, anchor moves along this transform's up axis at 0.3 units per second
 * and audio plays. The pointer handlers set the flags, and LateUpdate applies them every frame.
 * The audio stops once the anchor's local y leaves the range -0.3 to 2.1.
 */
using UnityEngine;
using UnityEngine.UI;
public class sliderScript : MonoBehaviour {
	private bool playAudio=true;
		bool slider;
		bool moveUp;
		bool moveDown;
	public Transform anchor;
	public Slider slide;

		// Use this for initialization
		void Start () {
		
		}

	// Update is called once per frame
	void LateUpdate () {
				// The x and z positions are pinned every frame, so this object can move only along
				// its local y.
				transform.localPosition = new Vector3 (0.0002150536f, transform.localPosition.y, 0.00002336502f);
				if (moveUp) {
						if (anchor.localPosition.y < 2.1f) {
								anchor.transform.Translate (transform.up * Time.deltaTime * .3f);

						} else {
								audio.Stop ();
					}
				}
				if (moveDown) {
						// The anchor moves only while inside its bound, so it can overshoot by at
						// most one frame's step.
						if (anchor.localPosition.y > -.3f) {
								anchor.transform.Translate (-transform.up * Time.deltaTime * .3f);

						} else {
								audio.Stop ();
						}
				}
		}
	public void OnPointerDown_Up(){
		moveUp = true;
		audio.Play ();
	}
	public void OnPointerUp_Up(){
		moveUp = false;
		audio.Stop();
	}
	public void OnPointerDown_Down(){
		moveDown = true;
		audio.Play ();
	}
	public void OnPointerUp_Down(){
		moveDown = false;
		audio.Stop ();
	}

}

/*
 * Highlights the button that matches the current page of a HorizontalScrollSnap. Every frame the
 * current button becomes interactable, eases toward maxScale and has its pivot Y set to maxPivot.
 * The rest are disabled and ease toward minScale and minPivot. On start it advances one page after
 * 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScrollViewController : MonoBehaviour {

	/// <summary>
	/// Button i must correspond to screen i of the view.
	/// </summary>
	public GameObject[] buttons;
	public HorizontalScrollSnap view;
	public float minScale;
	public float maxScale;
	public float minPivot;
	public float maxPivot;
	public float transitionSpeed;

	private bool scrolled;

	void Start () {
		if(!scrolled) {
			Invoke ("next", 0.2f);	
		}
	}

	void next() {
		if(!scrolled) {
			view.NextScreen ();
			scrolled = true;			
		}
	}

	void Update () {
		for(int i = 0; i < buttons.Length; i++) {
			if (i == view.CurrentScreen()) {
				buttons [i].GetComponent<Button>().interactable = true;
				// Lerping by deltaTime times transitionSpeed closes a share of the remaining gap
				// each frame; with speed 10 at 60 fps that is about 17 percent per frame.
				buttons [i].gameObject.GetComponent<Transform>().localScale = Vector3.Lerp (buttons [i].gameObject.GetComponent<Transform>().localScale, new Vector3(maxScale, maxScale, maxScale), Time.deltaTime * transitionSpeed);
				buttons [i].gameObject.GetComponent<RectTransform> ().pivot = new Vector2 (buttons [i].gameObject.GetComponent<RectTransform> ().pivot.x, maxPivot);
			}
			else {
				buttons [i].GetComponent<Button>().interactable = false;
				buttons [i].gameObject.GetComponent<Transform>().localScale = Vector3.Lerp (buttons [i].gameObject.GetComponent<Transform>().localScale, new Vector3(minScale, minScale, minScale), Time.deltaTime * transitionSpeed);
				buttons [i].gameObject.GetComponent<RectTransform> ().pivot = new Vector2 (buttons [i].gameObject.GetComponent<RectTransform> ().pivot.x, minPivot);
			}
		}


	}
}

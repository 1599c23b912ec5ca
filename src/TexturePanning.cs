/*
 * Scrolls the UI Image's material texture sideways each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TexturePanning : MonoBehaviour {

    float offset;
	float rotate;
    Renderer renderer;
	Vector2 offsetVector;
    float scrollSpeed = 0.5f;

    private void Awake()
    {
        renderer = GetComponent<Renderer>();
    }
   

	// Update is called once per frame
	void Update () {
        // scrollSpeed / 10 gives 0.05 units per real second, so after 10 seconds the offset is
        // 0.5, even while the time scale is zero.
        offset += (Time.unscaledDeltaTime * scrollSpeed) / 10.0F;
        offsetVector = new Vector2(offset, 0);                

        GetComponent<Image>().material.SetTextureOffset("_MainTex", offsetVector);
    }
}

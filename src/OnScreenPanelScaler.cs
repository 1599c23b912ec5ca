/*
 * Scales this object evenly every frame so that windowMeter's starting width matches the screen
 * width measured in reference-height units. For example, a 16:9 screen with a reference height of
 * 1080 and a starting width of 1920 gives a scale of 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class OnScreenPanelScaler : MonoBehaviour {
    public RectTransform windowMeter;
    private float startWindowWidth;
    private float savedHeight;

    void Awake()
    {
        startWindowWidth = windowMeter.rect.width;
    }

	void Start () {
        var rootCanvas = transform.root;
        var cs = rootCanvas.GetComponentInChildren<CanvasScaler>();
        savedHeight = cs.referenceResolution.y;
        SetScale();
	}

    private void SetScale()
    {

        var XScale = (float)Screen.width / (float)Screen.height;
        var wantedScale = (XScale * savedHeight) / startWindowWidth;
        transform.localScale = new Vector3(wantedScale, wantedScale, wantedScale);
    }

    void Update()
    {
        SetScale();
    }
}

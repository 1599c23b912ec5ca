/*
 * Zooms a map camera with two-finger pinches. Update turns the change in distance between two
 * touches into a fraction of screen width and raises onPinchGesture, which OnEnable wires to
 * OnPinchGesture. OnPinchGesture scales orthographicSize and clamps it to CameraOrthosize.
 * CalcuclateMinMax sets the lower limit from the size of the MapPlane object, both on enable and
 * through Check.
 */
using UnityEngine;
using System;

public class GestureRecognizer : MonoBehaviour
{
    /// <summary>
    /// Starts as an empty lambda, so it is not null when invoked.
    /// </summary>
    public Action<float> onPinchGesture = f => { };
    public MinMax CameraOrthosize = new MinMax(-15, -35);

    private Vector3 _lastFrameMousePosition;
    private float _lastFramePinchDistance;
    private float _screenToWorldCoefficient;
    private bool _isPanning;

    Camera bigMapCamera;
    RectTransform debugPlaneTransform;

    void Awake()
    {

    }

    void OnEnable()
    {
        bigMapCamera = GetComponent<Camera>();
        onPinchGesture += OnPinchGesture;
        CalcuclateMinMax();
    }

    void OnDisable()
    {
        onPinchGesture -= OnPinchGesture;
    }

    /// <summary>
    /// Gives world units per screen pixel at the near plane: a screen 1000 px wide spanning 20
    /// units yields 0.02.
    /// </summary>
    public void RecalcRealWorldDistance()
    {
        var worldSpaceWidthVector = bigMapCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, bigMapCamera.nearClipPlane)) -
                                    bigMapCamera.ScreenToWorldPoint(new Vector3(0, 0, bigMapCamera.nearClipPlane));
        _screenToWorldCoefficient = worldSpaceWidthVector.magnitude / Screen.width;
    }

    public void PinchEmulate(float value)
    {
        onPinchGesture(value);
    }
    /// <summary>
    /// Negative distance (fingers closing) multiplies the size by 1 + |d|, and positive distance
    /// divides it. For example, size -20 with d = 0.1 becomes about -18.18, which is then clamped
    /// to -35..-15 by default.
    /// </summary>
    public void OnPinchGesture(float distance)
    {
        // Note: frame independent operation.
        var orthoSize = distance < 0 ? this.bigMapCamera.orthographicSize * (1f + Mathf.Abs(distance)) : this.bigMapCamera.orthographicSize / (1f + Mathf.Abs(distance));
        // Mathf.Clamp expects min <= max, and both limits here are negative; CalcuclateMinMax may
        // set min above max, so the lower of the two is passed first.
        orthoSize = Mathf.Clamp(orthoSize, Mathf.Min(CameraOrthosize.min, CameraOrthosize.max), Mathf.Max(CameraOrthosize.min, CameraOrthosize.max));

        bigMapCamera.orthographicSize = orthoSize;
    }

    void Update()
    {
        if (Input.touchCount >= 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // A new touch resets the baseline so the first move is not measured against a stale
            // distance.
            if (touchZero.phase == TouchPhase.Began || touchOne.phase == TouchPhase.Began)
            {
                _lastFramePinchDistance = Vector3.Distance(touchZero.position, touchOne.position);
            }

            // Two fingers moved i.e. pinching towards or away from each other.
            if (touchZero.phase == TouchPhase.Moved || touchOne.phase == TouchPhase.Moved)
            {
                var currentDistance = Vector3.Distance(touchZero.position, touchOne.position);
                // Pixel change since the last moved frame: fingers 100 px further apart on a 1000
                // px screen send 0.1.
                var distance = currentDistance - _lastFramePinchDistance;

                _lastFramePinchDistance = currentDistance;

                if (Mathf.Abs(distance) > 0 && onPinchGesture != null)
                    onPinchGesture(distance / Screen.width);
            }

            // Too fingers lifted i.e. one finger tap triggered by accident!
            if (touchZero.phase == TouchPhase.Ended || touchOne.phase == TouchPhase.Ended ||
                touchZero.phase == TouchPhase.Canceled || touchOne.phase == TouchPhase.Canceled)
            {
                _isPanning = false;
            }
        }
    }

    public void Check()
    {
        CalcuclateMinMax();
    }

    /// <summary>
    /// If MapPlane is missing, Find returns null, and the exception is caught and logged, leaving
    /// the limits unchanged. If MapPlane has no RectTransform, the plain Transform's scale is used
    /// instead.
    /// </summary>
    void CalcuclateMinMax()
    {
        RectTransform debugPlaneTransform = null;
        Transform Mp = null;
        var CamAspect = (float)Screen.width / (float)Screen.height;
        if (debugPlaneTransform == null)
        {
            try
            {
                debugPlaneTransform = GameObject.Find("MapPlane").GetComponent<RectTransform>();
                Mp = GameObject.Find("MapPlane").GetComponent<Transform>();
            }
            catch
            {
                Debug.LogError("Something wrong to get MapPlane");
            }
        }

        if (debugPlaneTransform != null)
        {
            // Uses rect size times scale, divided by 100. For example, 2000 by 1000 at scale 1
            // gives (20, 10). At aspect 16:9, x gives 20 / 2 / 1.78 ≈ 5.63 and y gives 5, so min
            // becomes -5.63. Only min changes here.
            var targetA = new Vector2(debugPlaneTransform.rect.width * debugPlaneTransform.localScale.x / 100, debugPlaneTransform.rect.height * debugPlaneTransform.localScale.y / 100);
            var minModX = targetA.x / 2 / CamAspect;
            var minModY = targetA.y / 2;
            CameraOrthosize.min = Mathf.Max(minModX, minModY) * -1f;
        }
        else if (Mp != null)
        {
            var targetA = new Vector2(Mp.localScale.x, Mp.localScale.y);
            var minModX = targetA.x / 2 / CamAspect;
            var minModY = targetA.y / 2;
            CameraOrthosize.min = Mathf.Max(minModX, minModY) * -1f;
        }

    }


}

/*
 * Shows a smoothed frame rate plus a per-camera render time in milliseconds in a Text component.
 * Each camera's time runs from Camera.onPreCull to Camera.onPostRender. A child panel lets the
 * user read and set Application.targetFrameRate. Camera callbacks are subscribed on the first
 * Update and removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fpsCounter : MonoBehaviour {

	/// <summary>
	/// -1 marks no reading yet, and Update replaces it with 30.
	/// </summary>
	private float fps = -1;

	private bool initialized;

	private Text myTextComponent;

	/// <summary>
	/// Keyed by camera: the time each camera's last cull began, and its smoothed render time in ms.
	/// </summary>
	private Dictionary<Camera, float> camerasBeginTime = new Dictionary<Camera, float>();

	private Dictionary<Camera, float> camerasUtilizationTime = new Dictionary<Camera, float>();


	void Start()
	{
		myTextComponent = GetComponent<Text>();
		Destroy(gameObject);
		fps = 30;
	}

	// Update is called once per frame
	void Update () {
        if (!initialized)
        {
            SubscribeCamera(true);
        }
		// Exponential smoothing with weight 0.05. For example, at 30 fps a 0.01 s frame (100 fps)
		// gives 30 + 0.05·70 = 33.5.
		fps = Mathf.Lerp(fps, 1 / Time.unscaledDeltaTime, 0.05f);
		if(fps == -1 || fps >= 20000)
		{
			fps = 30;
		}
		myTextComponent.text =  "FPS: " + Mathf.Round(fps);
		// The text is rebuilt each frame as the FPS line plus one line per tracked camera.
		ClearCameras();
		AddAllCamerasUtilization(myTextComponent);
	}

    public void OnFPSClick()
    {
        var panel = GetComponent<RectTransform>().GetChild(0);
        if(panel.gameObject.activeInHierarchy)
        {
            return;
        }
        panel.gameObject.SetActive(true);
        // The input field is pre-filled with the current target so it can be edited.
        panel.Find("InputField").GetComponent<InputField>().text = Application.targetFrameRate.ToString();
    }

    public void ClosePanel()
    {
        var panel = GetComponent<RectTransform>().GetChild(0);
        panel.gameObject.SetActive(false);
    }

    public void Ok()
    {
        var panel = GetComponent<RectTransform>().GetChild(0);
        // Non-numeric text makes Convert.ToInt32 throw, so the panel is not closed. Values below 1
        // become 1 except -1, which Unity treats as the platform default. For example, 0 becomes
        // 1.
        var newAmount = System.Convert.ToInt32(panel.Find("InputField").GetComponent<InputField>().text);

        if(newAmount < 1 && newAmount != -1)
        {
            newAmount = 1;
        }
        Application.targetFrameRate = newAmount;
        ClosePanel();
    }

    void OnDisable()
	{
		SubscribeCamera(false);
	}

	private void OnRenderBegin(Camera _cam)
	{	
		float beginTime = Time.realtimeSinceStartup;

		if (!camerasBeginTime.ContainsKey(_cam))
		{
			camerasBeginTime.Add(_cam, 0);
		}

		camerasBeginTime[_cam] = beginTime;
	}

	private void OnRenderEnd(Camera _cam)
	{
		if (!camerasUtilizationTime.ContainsKey(_cam))
		{
			camerasUtilizationTime.Add(_cam, 0);
		}

		if (!camerasBeginTime.ContainsKey(_cam))
		{
			camerasBeginTime.Add(_cam, 0);
		}

		float beginTime = camerasBeginTime[_cam];
		float cameraUtilization = camerasUtilizationTime[_cam];
		// Smoothed with weight 0.08. For example, a previous 10 ms and a new 20 ms give 10.8 ms.
		cameraUtilization = Mathf.Lerp(cameraUtilization, (Time.realtimeSinceStartup - beginTime) * 1000f, 0.08f);
		// Rounded to one decimal. For example, 12.345 becomes 123.45, then 123, then 12.3.
		float roundedValue = Mathf.Round(cameraUtilization * 10) / 10;
		camerasUtilizationTime[_cam] = roundedValue;
	}

	private void SubscribeCamera(bool _state)
	{
		if (_state)
		{
			// The initialized flag stops the handlers from being added twice. Unsubscribing also
			// clears both dictionaries, so stale cameras are dropped.
			if (initialized)
			{
				return;
			}

			Camera.onPreCull += OnRenderBegin;
			Camera.onPostRender += OnRenderEnd;
			initialized = true;
		}
		else
		{
			initialized = false;
			Camera.onPreCull -= OnRenderBegin;
			Camera.onPostRender -= OnRenderEnd;
			camerasUtilizationTime.Clear();
			camerasBeginTime.Clear();
		}
	}

	private void AddAllCamerasUtilization(Text _text)
	{
		foreach (KeyValuePair<Camera, float> cameraData in camerasUtilizationTime)
		{
			_text.text += ("\n" + cameraData.Key.gameObject.name + " " + cameraData.Value.ToString() + " ms");
		}
	}

	private void ClearCameras()
	{
		try
		{
            // Unity treats a destroyed camera as null, so one dead key wipes both dictionaries.
            // Clearing while enumerating makes the next step of the loop throw, and the empty
            // catch swallows that exception.
            foreach (KeyValuePair<Camera, float> cameraData in camerasBeginTime)
            {
                if (cameraData.Key == null)
                {
                    if (camerasBeginTime != null) { camerasBeginTime.Clear(); }
                    if (camerasUtilizationTime != null) { camerasUtilizationTime.Clear(); }
                }
            }
		}
		catch
		{
		}
	}
}

/*
 * Animates a health bar by moving the left edge (offsetMin.x) of its RectTransform in proportion
 * to value over MaxHealth. Values are queued and drained by one coroutine. Each coroutine pass
 * lerps from the last reached value to the head entry over about a sixth of a second, then removes
 * it. Unlike the boss version, Initialize only resets the queue and leaves the coroutine from
 * OnEnable running.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class HealthChange : MonoBehaviour
{
    public float DebugValue;
	/// <summary>
	/// -1 means not yet initialized. Until a positive maximum is set, SetHealthValue treats
	/// incoming values as the maximum.
	/// </summary>
	private float MaxHealth = -1;
	private float oldValue;
    private float newWidth = 1;
    private GameObject healthMask;
    private RectTransform maskRectTransform;
    private float initialSize;
    private float initialoffsetMinX;
    private float initialOffsetMinY;
    private List<float> ordersToChangeHearts = new List<float>();

	private IEnumerator smoothChange;

    void Start()
    {
        GetSizeAndComponetsAtStart();
    }

    void GetSizeAndComponetsAtStart()
    {
        healthMask = gameObject;
        maskRectTransform = healthMask.GetComponent<RectTransform>();
        initialSize = maskRectTransform.rect.size.x;
        initialoffsetMinX = maskRectTransform.offsetMin.x;
        initialOffsetMinY = maskRectTransform.offsetMin.y;
    }

	public void Initialize(float _maxValue)
	{
		ordersToChangeHearts = new List<float>();
		MaxHealth = _maxValue;
		oldValue = MaxHealth;
		// Queuing the maximum makes the first animation move the bar to full.
		ordersToChangeHearts.Add (MaxHealth);
        DebugValue = MaxHealth;
	}

	public void SetHealthValue(float newValue)
	{
		if (MaxHealth > 0)
		{
			// Values outside 0..MaxHealth are clamped before being queued.
			newValue = Mathf.Clamp(newValue, 0, MaxHealth);
			ordersToChangeHearts.Add(newValue);
		}
		else
		{
			MaxHealth = newValue;
			Initialize(newValue);
		}
	}

	IEnumerator SmoothHeartsChange()
	{
		while (true)
		{
			if (ordersToChangeHearts.Count > 0)
			{
				float beginTime = Time.time;
				float endValue = ordersToChangeHearts[0];
				do
				{
					yield return new WaitForSeconds (0.03f);
                    // Six times the elapsed time reaches 1 after about 0.17 s. Mathf.Lerp clamps
                    // t, so the last frame lands exactly on the target.
                    float newValue = Mathf.Lerp(oldValue, endValue, (Time.time - beginTime) * 6);
                    ChangeSize(newValue);
				} while ((Time.time - beginTime) * 6 < 1f);

				if (ordersToChangeHearts.Count > 0)
				{
					// The reached target becomes the starting point for the next queued value.
					oldValue = ordersToChangeHearts[0];
					ordersToChangeHearts.RemoveAt(0);
				}
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

    void OnDisable()
    {
		StopCoroutine(smoothChange);
    }

    void OnEnable()
    {
		smoothChange = SmoothHeartsChange();
		StartCoroutine(smoothChange);
    }

    void ChangeSize(float _value)
    {
        // For example, 30 of 60 with a starting width of 200 sets offsetMin.x to -100. At full
        // health it is -200, and at 0 it is 0.
        var newOffsetMin = new Vector2(-(_value / MaxHealth * initialSize), initialOffsetMinY);
        maskRectTransform.offsetMin = newOffsetMin;
    }
    // Update is called once per frame
    void Update()
    {
    }
}

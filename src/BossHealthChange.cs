/*
 * Animates a boss health bar by setting its RectTransform width in proportion to value over
 * MaxHealth. New values go into a list that acts as a queue, and one coroutine drains it. For each
 * entry the coroutine lerps from the last reached value to that entry over about a third of a
 * second, then removes it. The first SetHealthValue before Initialize is taken as the maximum.
 * Start must cache the RectTransform and size before ChangeSize runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class BossHealthChange : MonoBehaviour
{
    public float DebugValue;
	/// <summary>
	/// -1 marks the bar as not yet initialized, and SetHealthValue checks for that.
	/// </summary>
	private float MaxHealth = -1;
	private float oldValue;
    private float newWidth = 1;
    private GameObject healthMask;
    private RectTransform maskRectTransform;
    private float initialoffsetMinX;
    private float initialOffsetMinY;
    private Vector2 initialSize;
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
        initialSize = maskRectTransform.rect.size;
        initialoffsetMinX = maskRectTransform.offsetMin.x;
        initialOffsetMinY = maskRectTransform.offsetMin.y;
    }

	public void Initialize(float _maxValue)
	{
		ordersToChangeHearts = new List<float>();
		MaxHealth = _maxValue;
		oldValue = MaxHealth;
		ordersToChangeHearts.Add (MaxHealth);

		// The queue coroutine OnEnable started gives way, so one coroutine reads the queue.
		if (smoothChange != null)
			StopCoroutine(smoothChange);
		smoothChange = SmoothHeartsChange();
		StartCoroutine(smoothChange);

        DebugValue = MaxHealth;
	}

	public void SetHealthValue(float newValue)
	{
		if (MaxHealth > 0)
		{
			// Values outside 0..MaxHealth are clamped. For example, 250 with a maximum of 200
			// queues 200, and -5 queues 0.
			newValue = Mathf.Clamp(newValue, 0, MaxHealth);
			ordersToChangeHearts.Add(newValue);
		}
		else
		{
			// Any value that is zero or negative here is also taken as the maximum, so the bar
			// keeps treating later values as new maxima.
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
				// The head is read but left in the list until its animation ends, so values added
				// meanwhile wait their turn.
				float endValue = ordersToChangeHearts[0];
				do
				{
					yield return new WaitForSeconds (0.03f);
                    // The elapsed time is tripled, so t reaches 1 after 0.33 s. For example, going
                    // from 100 to 40, at 0.1 s t is 0.3 and the value is 82.
                    float newValue = Mathf.Lerp(oldValue, endValue, (Time.time - beginTime) * 3);
                    ChangeSize(newValue);
				} while ((Time.time - beginTime) * 3 < 1f);

				if (ordersToChangeHearts.Count > 0)
				{
					// The value just reached becomes the start of the next animation.
					oldValue = ordersToChangeHearts[0];
					ordersToChangeHearts.RemoveAt(0);
				}
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

    void OnDisable()
    {
		// Coroutines stop when the object is disabled, so OnEnable starts a fresh one on every
		// enable.
		StopCoroutine(smoothChange);
    }

    void OnEnable()
    {
		smoothChange = SmoothHeartsChange();
		StartCoroutine(smoothChange);
    }

    void ChangeSize(float _value)
    {
        // Only the width changes, and the height stays at its starting value. For example, 50 of
        // 200 with a starting width of 300 gives a width of 75.
        maskRectTransform.SetSize(new Vector2(_value / MaxHealth * initialSize.x, initialSize.y));
    }
    // Update is called once per frame
    void Update()
    {
    }
}

/*
 * Drives a boss health bar. Init stores the maximum health, passes it to the health-change script
 * and writes the title text, and SetHealth then pushes new values clamped to that maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossInfoPanel : MonoBehaviour {

    public BossHealthChange healthChangeScript;
    private float maxHealth = 1000;
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void DebugAction()
    {
    }

    public void Init(float _maxHealth, string _title)
    {
        maxHealth = _maxHealth;
        healthChangeScript.Initialize(maxHealth);
        
        Transform titleTran = transform.SearchHierarchyForChild("title");
        titleTran.GetComponent<Text>().text = _title;
    }

    public void SetHealth(float _newHealth, float _delta)
    {
        // Zero or negative health is ignored, so the bar keeps showing the last positive value.
        if (_newHealth <= 0) return;

        healthChangeScript.SetHealthValue(Mathf.Clamp(_newHealth, 0, maxHealth));
    }
}

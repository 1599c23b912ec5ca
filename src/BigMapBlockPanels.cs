using UnityEngine;

/// <summary>
/// Both clicks and OnEnable go through ToMapDisabled, which has no body.
/// </summary>
public class BigMapBlockPanels : MonoBehaviour
{

    public GestureRecognizer recognizer;
    // Use this for initialization
    void OnEnable()
    {
        ToMapDisabled(true);
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnMapDisabledClick()
    {
        ToMapDisabled(false);
    }

    public void OnScrollerDisabledClick()
    {
        ToMapDisabled(true);
    }

    private void ToMapDisabled(bool _state)
    {

    }
}

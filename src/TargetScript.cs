using UnityEngine;

public class TargetScript : MonoBehaviour
{
    public TextMesh text;
    public GameObject view;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        text.transform.LookAt(view.transform);
        // Turned 180° after LookAt so the text reads correctly rather than mirrored to the viewer.
        text.transform.Rotate(new Vector3(0, 180, 0));
        text.text = (text.transform.position -  view.transform.position).magnitude.ToString();
    }
}

/*
 * Holds a file name field; its Start and Update are empty.
 */
using UnityEngine;


public class ScreenshotTakeCamera : MonoBehaviour
{
    public string fileNameToSave;
    void Start()
    {
    }
    void Update()
    {

    }
}

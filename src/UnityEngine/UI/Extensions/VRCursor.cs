/*
 * Drives a cursor object from the mouse and forwards pointer events to VRInputModule. Each Update
 * scales the mouse position and publishes it as the cursor position. While a collider is tracked,
 * a left-button press submits that collider.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {
        public float xSens;
        public float ySens;
        private Collider currentCollider;

        void Update()
        {
            Vector3 thisPosition;
            thisPosition.x = Input.mousePosition.x * xSens;
            // The y offset is applied after scaling: mouse y 200 with ySens 0.01 gives 200 × 0.01
            // − 1 = 1.
            thisPosition.y = Input.mousePosition.y * ySens - 1f;
            thisPosition.z = transform.position.z;
            transform.position = thisPosition;

            VRInputModule.cursorPosition = transform.position;

            if (Input.GetMouseButtonDown(0) && currentCollider)
            {
                VRInputModule.PointerSubmit(currentCollider.gameObject);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;
        }

        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            // Only one collider is tracked at a time: the latest enter replaces it and any exit
            // clears it.
            currentCollider = null;
        }
    }
}

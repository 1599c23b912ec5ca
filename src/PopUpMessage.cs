/*
 * A FlyMessage variant that writes the text to two Text fields, colours only the main one, and
 * plays "EndAnimation" on Close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using UnityEngine.SceneManagement;

    public class PopUpMessage : FlyMessage
    {
        /// <summary>
        /// Hides the base class's private txtComponent, so the inherited Init still clears the Text
        /// found by GetComponent.
        /// </summary>
        public Text txtComponent;
        public Text outLineTxtComponent;
        public override void StartShow(string _str, Color _color)
        {
            gameObject.SetActive(true);
            txtComponent.text = _str;
            txtComponent.color = _color;
            outLineTxtComponent.text = _str;
            GetComponent<Animator>().Play("StartAnimation");
        }
        public override void Close()
        {
            GetComponent<Animator>().Play("EndAnimation");
        }
    }

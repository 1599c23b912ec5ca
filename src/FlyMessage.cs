/*
 * Shows a coloured text message on this object: StartShow activates it, sets the text and colour,
 * and plays the Animator's "StartAnimation" state, while Init clears the text and hides the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

    public class FlyMessage : MonoBehaviour
    {
        private Text _txtComponent;
        /// <summary>
        /// Fetches the Text component once and caches it for later calls.
        /// </summary>
        private Text txtComponent
        {
            get
            {
                if (_txtComponent == null)
                {
                    _txtComponent = GetComponent<Text>();
                }

                return _txtComponent;
            }
        }
        float alpha = 1f;
        public virtual void StartShow(string _str, Color _color)
        {
            gameObject.SetActive(true);
            txtComponent.text = _str;
            txtComponent.color = _color;
            GetComponent<Animator>().Play("StartAnimation");
        }


        public void Init()
        {
            txtComponent.text = string.Empty;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Does nothing here; PopUpMessage overrides it to play a closing animation.
        /// </summary>
        public virtual void Close()
        {
        }

        public void ForceHide()
        {
            gameObject.SetActive(false);
        }

    }

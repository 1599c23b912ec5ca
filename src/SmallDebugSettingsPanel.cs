/*
 * Pauses the game while this debug panel is shown and lets the AutoFire normal and aimed fire
 * distances be edited live. On enable, a coroutine polls for the player's AutoFire and fills the
 * fields with its values, and Update then writes the field values back each frame.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Collections;

public class SmallDebugSettingsPanel : MonoBehaviour
{
    public InputField threshold;
    public InputField normal;
    public InputField aimed;
    public AutoFire autofire;
// Use this for initialization
    void Start()
    {
    }

// Update is called once per frame
    void Update()
    {
          // Unparsable text such as an empty field is silently ignored; if only aimed fails,
          // normal is still applied.
          try {          
                autofire.normalFireDistance = Convert.ToSingle(normal.text);
                autofire.aimedFireDistance = Convert.ToSingle(aimed.text);
          } catch {
        
          }
    }

    void OnEnable() {
              StartCoroutine(InitDebugPanel());
    }

    public void OnMSGStateChange(Messenger _messager) {
        Debug.Log("switched " + _messager.GetlocalShowFlag().ToString());
        if(_messager.GetlocalShowFlag()) {
              Time.timeScale = 0;
              this.gameObject.SetActive(_messager.GetlocalShowFlag());
        } else {
              Time.timeScale = 1;
              this.gameObject.SetActive(_messager.GetlocalShowFlag());
        }
    }

    private IEnumerator InitDebugPanel()
    {
          while(true)
          { 
                if(autofire != null) {
                    normal.text = autofire.normalFireDistance.ToString();
                    aimed.text = autofire.aimedFireDistance.ToString();
                    break;
                } else {
                      GameObject player = MainProcessLogic.GetPlayer(false);
                      if(player != null) {
                            autofire = player.GetComponent<AutoFire>();
                      }	
                }
                // A realtime wait keeps polling every 0.3 seconds even while the panel has
                // Time.timeScale at zero.
                yield return new WaitForSecondsRealtime(0.3f);
          }
    }
}

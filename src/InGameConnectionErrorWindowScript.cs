/*
 * Shows a connection-failure window over the level. While enabled it turns game controls off, sets
 * timeScale to 0 and raises the static isPresent flag, and OnDisable undoes all three. Repeat
 * destroys the window, which runs OnDisable and resumes play, and Cancel returns to the map scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class InGameConnectionErrorWindowScript : MonoBehaviour
{
    private InGameMenuElementsLogic logic;
    public Text text;
    public static bool isPresent = false;

    public void Init(InGameMenuElementsLogic _logic)
    {
        logic = _logic;
        text.text = Localization.value("connection_failed_ingame");  
    }

    public void Repeat()
    {
        Destroy(gameObject);
    }

    public void Cancel()
    {
        MainProcessLogic.instance.ToMapOnMainMenuScene();
    }

    void OnEnable()
    {
        new Service.InGameControls().TurnGameControlls(false);
        Time.timeScale = 0;
        isPresent = true;
    }

    void OnDisable()
    {
        new Service.InGameControls().TurnGameControlls(true);
        Time.timeScale = 1;
        isPresent = false;
    }
}

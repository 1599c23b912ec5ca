/*
 * Medkit button: a press sends a FirstAid request and refreshes the display. Vizualization shows
 * the medkit count when at least one remains. Otherwise it shows either the gold option or the
 * insufficient-gold mark, depending on hard money. StartProcess waits until the game logic and its
 * cached data exist before the first refresh, and it runs both on Start and on every enable.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FirstAidController : Controller
{
    #region Fields

    public Container container = new Container();

    [System.Serializable]
    public class Container
    {
        public Text medkitAmountComponent;
        public GameObject gold;
        public GameObject insufficientGold;
    }

    #endregion

    #region UnityStandartFunctions

    protected override void Start()
    {
        base.Start();

       

        StartCoroutine(StartProcess());
    }

    void OnEnable()
    {
        StartCoroutine(StartProcess());
    }

    protected override void Update()
    {
        base.Update();
    }

    #endregion

    #region BaseFuncs

    public override void OnPointerDown(PointerEventData data)
    {
        // Unlike the base class, this acts on every press without checking enabledState.
        MainController.instance.ControllerValueChange(MainController.ControllerType.FirstAid, null);
        Vizualization();
    }

    #endregion

    #region ButtonFuncs

    private void Vizualization()
    {
        int medkitAmount = MainInGameLogic.GetInstance().cachedGameData.medKitAmount;
        int goldAmmount = MainInGameLogic.GetInstance().cachedGameData.hardMoneyAmount;

        container.medkitAmountComponent.text = medkitAmount.ToString();

        // Example: 0 medkits and 5 gold hide the count and show the gold option; 0 and 0 show the
        // insufficient-gold mark.
        if (medkitAmount < 1)
        {
            container.medkitAmountComponent.gameObject.SetActive(false);
            if (goldAmmount < 1)
            {
                container.gold.SetActive(false);
                container.insufficientGold.SetActive(true);
            }
            else
            {
                container.gold.SetActive(true);
                container.insufficientGold.SetActive(false);
            }
        }
        else
        {
            container.medkitAmountComponent.gameObject.SetActive(true);
            container.gold.SetActive(false);
            container.insufficientGold.SetActive(false);
        }
    }

    #endregion

    IEnumerator StartProcess()
    {
        // Polls once per frame until both the game logic instance and its cached data exist, so
        // Vizualization never reads missing data.
        yield return new WaitUntil(() =>
        {
            if (MainInGameLogic.GetInstance() == null)
            {
                
                return false;
            }

            if (MainInGameLogic.GetInstance().cachedGameData == null)
            {
                
                return false;
            }

            return true;
        });

        Vizualization();
    }
}

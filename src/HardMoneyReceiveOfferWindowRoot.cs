/*
 * Offer window that pays out through callbacks. Show records the offer type and the success and
 * hide callbacks, pauses game time and counts one open window. The button plays a non-skippable ad
 * for the Ad type. When the ad finishes, the window hides and then runs the success callback;
 * closing the window instead runs the hide callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

public class HardMoneyReceiveOfferWindowRoot : AbstractOfferPanelRoot
{
    private Action onSuccess;
    private Action onHide;

    private OfferType hardMoneyOfferWindowType;

    public override void Show(OfferType _type,Action _onSuccess, Action _onHide)
    {
        base.Show();
        Time.timeScale = 0;
        ServiceCanvas.instance.activeWindows++;
        hardMoneyOfferWindowType = _type;
        onSuccess = _onSuccess;
        onHide = _onHide;
        // Null callbacks become empty delegates, so later invocations need no null checks.
        if (onSuccess == null)
            onSuccess = delegate {  };
        if (onHide == null)
            onHide = delegate {  };
    }
    
    public override void Hide()
    {
        Time.timeScale = 1;
        base.Hide();
        ServiceCanvas.instance.activeWindows--;
    }

    private void OnAddFinish()
    {
            
        Action toDo = onSuccess;
        // The success callback is swapped for a no-op before it runs, so it fires at most once
        // until the next Show sets a new one.
        onSuccess = delegate {};
        Hide();
        toDo.Invoke();
    }

    public void ButtonPressed()
    {
        // Offer types other than Ad do nothing when the button is pressed.
        switch (hardMoneyOfferWindowType)
        {
            case OfferType.Ad:
                Monetization.instance.ShowAd(Appodeal.NON_SKIPPABLE_VIDEO, delegate { OnAddFinish(); });
                break;
        }
    }

    public override void HidePressed()
    {
        Hide();
        onHide();
    }
}

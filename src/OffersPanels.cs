using System;
using UnityEngine;

/// <summary>
/// Holds the offer panels. An offer panel destroys itself when hidden, so each Show puts up a new
/// copy of the one in the container, under this object.
/// </summary>
public class OffersPanels : MonoBehaviour
{
    public static OffersPanels instance = null;

    [Serializable]
    public class Container : AbstractComponentContainer
    {
        public GoldGunOffer goldenGunOffer;
        public SniperRifleOffer sniperRifleOffer;
        public HardMoneyReceiveOfferWindowRoot hardMoneyReceiveOfferWindowRoot;
        public AmmoGrenadeOffer ammoGrenadeOffer;
    }

    public Container container;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Show(AbstractOfferPanelRoot _offer)
    {
        Copy(_offer).Show();
    }

    public void Show(AbstractOfferPanelRoot _offer, AbstractOfferPanelRoot.OfferType _type, Action _onSuccess, Action _onHide)
    {
        Copy(_offer).Show(_type, _onSuccess, _onHide);
    }

    private AbstractOfferPanelRoot Copy(AbstractOfferPanelRoot _offer)
    {
        return Instantiate(_offer.gameObject, transform).GetComponent<AbstractOfferPanelRoot>();
    }
}

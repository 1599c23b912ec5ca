/*
 * Base for offer panels whose Hide destroys the object rather than deactivating it, so a hidden
 * offer cannot be shown again.
 */
using System;
using UnityEngine;

public abstract class AbstractOfferPanelRoot : AbstractMainMenuPanelRoot
{
    public enum OfferType
    {
        Ad, InApp
    }

    public virtual void Show(OfferType _type, Action _onSuccess, Action _onHide)
    {
        
    }

    public virtual void HidePressed()
    {

    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public override void Hide()
    {
        Destroy(gameObject);
    }
}

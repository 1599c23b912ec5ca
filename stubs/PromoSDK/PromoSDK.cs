// Stand-in for the publisher's promo plug-in PromoSDK, written from the game's calls.
using UnityEngine;

/// <summary>
/// No browser here: it keeps the placement it was last asked to open.
/// </summary>
public class PromoSDK : MonoBehaviour
{
    public string openedPlacement;

    public void OpenBrowser(string placement)
    {
        openedPlacement = placement;
    }
}

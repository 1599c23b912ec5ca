// Stand-in for the publisher's promo plug-in PromoSDK, written from the game's calls.
using UnityEngine;

/// <summary>
/// No browser here: opening does nothing.
/// </summary>
public class PromoSDK : MonoBehaviour
{
    public void OpenBrowser(string placement)
    {
    }
}

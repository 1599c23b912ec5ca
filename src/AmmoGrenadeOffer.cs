/// <summary>
/// Adds nothing to the inherited ad-reward offer window; all of its behavior comes from the base
/// class.
/// </summary>
public class AmmoGrenadeOffer : HardMoneyReceiveOfferWindowRoot
{
}

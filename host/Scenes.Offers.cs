// The offer panels of the EntryPoint scene's ServiceCanvas: OffersPanels and its four offer templates, switched off
// (each Show puts up a copy of one).
using UnityEngine;

public static partial class Scenes
{
	static void OffersPanelsContent(GameObject canvasRoot)
	{
		GameObject panels = Child(canvasRoot, "OffersPanels");
		panels.AddComponent<OffersPanels>().container = new OffersPanels.Container
		{
			goldenGunOffer = OfferTemplate<GoldGunOffer>(panels),
			sniperRifleOffer = OfferTemplate<SniperRifleOffer>(panels),
			hardMoneyReceiveOfferWindowRoot = OfferTemplate<HardMoneyReceiveOfferWindowRoot>(panels),
			ammoGrenadeOffer = OfferTemplate<AmmoGrenadeOffer>(panels),
		};
	}

	static T OfferTemplate<T>(GameObject panels) where T : AbstractOfferPanelRoot
	{
		GameObject template = Child(panels, typeof(T).Name);
		template.SetActive(false);
		T offer = template.AddComponent<T>();
		Wire(offer, template, 2);
		return offer;
	}
}

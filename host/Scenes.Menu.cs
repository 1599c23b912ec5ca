// The EntryPoint and MainMenu scenes.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void EntryPoint()
	{
		Root("MainProcessLogic", null, typeof(MainProcessLogic), typeof(InAppManager), typeof(BundleLoader), typeof(OpenMainMenuMap), typeof(Monetization), typeof(AmbientAudio));
		Root("ServiceCanvas", OffersContent, typeof(ServiceCanvas));
		Root("VideoPlayer", null, typeof(VideoPlayer));
	}

	static void MainMenu()
	{
		Root("MainMenu", root => MarketContent(root), typeof(MainMenuView));
	}

	/// <summary>The market's, briefing's, gang's and loot boxes' contents of the MainMenu scene.</summary>
	static partial void MarketContent(GameObject menuRoot);

	/// <summary>The offer panels on the ServiceCanvas.</summary>
	static void OffersContent(GameObject canvasRoot)
	{
		OffersPanelsContent(canvasRoot);
	}

	static partial void OffersPanelsContent(GameObject canvasRoot);
}

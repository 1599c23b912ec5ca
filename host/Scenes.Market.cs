// The MainMenu scene's market, briefing, gang and level-up contents: what these jobs read as data.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The market's entries, in the order the briefing's slots cycle them.</summary>
	static readonly string[] MarketWeapons = { "gun", "silencer", "tes9", "uzi", "m16", "ak47", "rifle", "shotgun", "sniperrifle" };

	/// <summary>
	/// Must run before anything reads view.container: it replaces the container first, and
	/// MainMenuContent then fills that same object.
	/// </summary>
	static void MarketContent(GameObject menuRoot)
	{
		MainMenuView view = menuRoot.GetComponent<MainMenuView>();
		view.container = new MainMenuView.Container();

		// Weapon icons by menu name, under the path ResourceManager.GetIconSpriteByMenuName asks for.
		ResourceManager resources = Child(menuRoot, "ResourceManager").AddComponent<ResourceManager>();
		// The icon tree is gui/controls/weaponIcons, holding one sprite per market weapon plus
		// gun1, ten in all, each named after its weapon.
		ResourceManager.ResourceUnorderedItem icons = new ResourceManager.ResourceUnorderedItem("weaponIcons", null);
		foreach (string weapon in MarketWeapons.Append("gun1"))
			icons.resourceList.Add(new ResourceManager.ResourceUnorderedItem(weapon, new Sprite { name = weapon }));
		ResourceManager.ResourceUnorderedItem controls = new ResourceManager.ResourceUnorderedItem("controls", null);
		controls.resourceList.Add(icons);
		ResourceManager.ResourceUnorderedItem gui = new ResourceManager.ResourceUnorderedItem("gui", null);
		gui.resourceList.Add(controls);
		resources.resourceItems.resourceList.Add(gui);

		// Market: its screen, the weapon list panel with one entry a weapon, the details panel.
		view.container.marketScreen = HiddenChild(menuRoot, "marketScreen").AddComponent<MarketScreenPanelRoot>().gameObject;
		// The weapon entries become children of this hidden list, in MarketWeapons order.
		GameObject weaponsPanel = HiddenChild(menuRoot, "weaponsPanel");
		weaponsPanel.AddComponent<WeaponsPanelRoot>();
		view.container.weaponsPanel = weaponsPanel;
		MarketView market = Child(menuRoot, "marketView").AddComponent<MarketView>();
		view.marketView = market;
		market.container = new MarketView.Container { detailsScreen = HiddenChild(menuRoot, "weaponDetailsPanel") };
		Wire(market.container.detailsScreen.AddComponent<WeaponDetailsPanelRoot>(), market.container.detailsScreen, 2);
		market.weaponObjects = MarketWeapons.Select(name => WeaponEntry(weaponsPanel, name)).ToArray();
		Wire(market, market.gameObject, 2);

		// Briefing: the slots hold the category's entries without the default ones, as its Start sorts them.
		BriefingManager briefing = Child(menuRoot, "briefingView").AddComponent<BriefingManager>();
		view.briefingView = briefing;
		briefing.market = market;
		// Entries finds each name among the market's entries and throws if one is missing, so
		// every name here must be in MarketWeapons; gun1 is not there and could not be listed.
		briefing.secondaryWeaponArray = Entries(market, "gun", "silencer", "tes9");
		briefing.mainWeaponArray = Entries(market, "uzi", "m16", "ak47", "rifle", "shotgun");
		briefing.specialWeaponArray = Entries(market, "sniperrifle");
		briefing.gangIncreaseAmount = 1;
		briefing.gangCostSoft = 1000;
		briefing.gangCostHard = 10;
		briefing.grenadeCostHard = 1;
		briefing.grenadesBuyAmount = 1;
		briefing.gangBuyAmount = 1;
		briefing.ammoBuyAmount = 1;
		briefing.weaponAvailableColor = new Color32(255, 255, 255, 255);
		briefing.weaponUnavailiableColor = new Color32(128, 128, 128, 255);
		// Each modal window is a child whose modalPanelObject starts hidden.
		briefing.ammoModalWindow = ModalWindow<BuyAmmoModalWindow>(menuRoot, "ammoModalWindow");
		briefing.gangBuyModalWindow = ModalWindow<BuyGangModalWindow>(menuRoot, "gangBuyModalWindow");
		briefing.grenadesBuyModalWindow = ModalWindow<BuyGrenadesModalWindow>(menuRoot, "grenadesBuyModalWindow");
		// The grenade purchase window sits on the modal's own panel, which ModalWindow has just
		// created.
		Wire(briefing.grenadesBuyModalWindow.modalPanelObject.AddComponent<GrenadePurchaseWindow>(), briefing.grenadesBuyModalWindow.modalPanelObject, 2);
		Wire(briefing, briefing.gameObject, 2);
		// getMoreGrenades, getMoreGang, gangPlus and gangMinus are not assigned here, so these
		// calls must follow Wire; the plus and minus buttons reach one method, told apart by its
		// string argument.
		OnClick(briefing.getMoreGrenades, briefing, "buyGrenadePressed");
		OnClick(briefing.getMoreGang, briefing, "buyGangPressed");
		OnClick(briefing.gangPlus, briefing, "gangAmountChanged", "plus");
		OnClick(briefing.gangMinus, briefing, "gangAmountChanged", "minus");

		// Gang screen: one cell a GameLogicSettings.gangCells entry.
		GameObject teamPanel = HiddenChild(menuRoot, "TeamRoot");
		TeamRoot team = teamPanel.AddComponent<TeamRoot>();
		// One cell per GameLogicSettings.gangCells entry, named cell0, cell1 and so on in that
		// order.
		team.container = new TeamRoot.Container
		{
			teamcell = GameLogicSettings.gangCells.Select((cell, i) => Child(teamPanel, "cell" + i).AddComponent<TeamCell>()).ToArray(),
			enabledColor = Color.white,
			redColor = Color.red,
			disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f)
		};
		foreach (TeamCell cell in team.container.teamcell)
		{
			Wire(cell, cell.gameObject, 2);
			// Each cell's button is wired to that cell's own Click, after Wire has filled the
			// container.
			OnClick(cell.container.button, cell, "Click");
		}

		// Level-up: new-level panel (a number sprite per level from 2), loot boxes, new-items panel.
		NewLevelPanel newLevel = HiddenChild(menuRoot, "newLevelPanel").AddComponent<NewLevelPanel>();
		// Range(2, 8) yields levels 2 to 9, so index 0 holds level2 and index 7 holds level9.
		newLevel.container = new NewLevelPanel.Container { numberSprites = new NewLevelPanel.Container.Sprites { numberSprites = Enumerable.Range(2, 8).Select(level => new Sprite { name = "level" + level }).ToArray() } };
		Wire(newLevel.container, newLevel.gameObject, 2);
		view.container.newLevelPanel = newLevel;
		view.container.takeBoxPanel = HiddenChild(menuRoot, "takeBoxPanel").AddComponent<TakeBoxPanel>();
		view.container.newItemsPanel = HiddenChild(menuRoot, "newItemsPanel").AddComponent<NewItemsPanel>();
		Wire(view.container.newItemsPanel, view.container.newItemsPanel.gameObject, 2);
		view.lootBoxScreen = HiddenChild(menuRoot, "lootBoxScreen");
		LootBoxController lootBoxes = view.lootBoxScreen.AddComponent<LootBoxController>();
		// generateLootBoxes looks the boxes up before the screen is shown, so they sit outside it.
		lootBoxes.lootBoxRoot = Child(menuRoot, "lootBoxRoot");
		// Four boxes, lootBox0 to lootBox3.
		for (int i = 0; i < 4; i++)
			LootBox(lootBoxes.lootBoxRoot, "lootBox" + i);
		Wire(lootBoxes, view.lootBoxScreen, 2);
	}

	/// <summary>An inactive child, as a panel waits in the scene until it is opened.</summary>
	static GameObject HiddenChild(GameObject parent, string name)
	{
		GameObject panel = Child(parent, name);
		panel.SetActive(false);
		return panel;
	}

	/// <summary>
	/// buyButton is not assigned here, so the OnClick must follow Wire.
	/// </summary>
	static WeaponObject WeaponEntry(GameObject list, string weaponName)
	{
		GameObject entry = Child(list, weaponName);
		WeaponObject weapon = entry.AddComponent<WeaponObject>();
		weapon.weaponName = weaponName;
		weapon.childView = Child(entry, "childView");
		weapon.childView.AddComponent<Image>();
		Child(entry, "levelOpenLablelWeapon").AddComponent<Text>();
		Wire(weapon, entry, 1);
		OnClick(weapon.buyButton, weapon, "WeaponBuy");
		return weapon;
	}

	static WeaponObject[] Entries(MarketView market, params string[] names)
	{
		return names.Select(name => market.weaponObjects.First(weapon => weapon.weaponName == name)).ToArray();
	}

	/// <summary>
	/// modalPanelObject is made and hidden before Wire runs on the window.
	/// </summary>
	static T ModalWindow<T>(GameObject parent, string name) where T : AbstractModalWindowOld
	{
		T window = Child(parent, name).AddComponent<T>();
		window.modalPanelObject = HiddenChild(window.gameObject, "modalPanelObject");
		Wire(window, window.gameObject, 1);
		return window;
	}

	/// <summary>
	/// The Image, Button, Animator and child image exist before the LootBoxItem is added and wired.
	/// </summary>
	static void LootBox(GameObject parent, string name)
	{
		GameObject box = Child(parent, name);
		box.AddComponent<Image>();
		box.AddComponent<Button>();
		box.AddComponent<Animator>();
		Child(box, "child").AddComponent<Image>();
		Wire(box.AddComponent<LootBoxItem>(), box, 1);
	}
}

/*
 * Checks the pop-up offers under ServiceCanvas/OffersPanels. Each offer pauses the game by setting
 * Time.timeScale to 0 while it is up, and sets it back to 1 once answered. Press calls a handler
 * on an offer's clone, whose component has the offer's name. The tests cover when the golden gun,
 * rating and free ammo offers appear, what accepting them grants in the save, and that declining
 * still lets the level start.
 */
using UnityEngine;
using Xunit;

public class OffersTests
{
    const string Panels = "ServiceCanvas/OffersPanels/";

    static void Press(string offer, string method)
    {
        // For example, Press("GoldGunOffer", "HidePressed") runs: call
        // ServiceCanvas/OffersPanels/GoldGunOffer(Clone) GoldGunOffer HidePressed.
        GameHost.Execute("call " + Panels + offer + "(Clone) " + offer + " " + method);
    }

    /// <summary>The third level's briefing, opened through the campaign and its card on a save where that level is open.</summary>
    static void ThirdLevelBriefing()
    {
        // With level_1003 enabled, the campaign's start button leads to the level list, and the
        // third card opens its briefing.
        Menu.EditSave(data => data.levels["level_1003"].enabledLevelToPass = true);
        GameHost.Execute("call MainMenu MainMenuView OpenPanel MainMenu/campaignSelectionPanel true");
        GameHost.Execute("click MainMenu/campaignSelectionPanel/startButton");
        GameHost.Execute("click MainMenu/levelSelectionPanel/rootElementTransform/LevelCard(Clone)#3");
    }

    [Fact]
    public void GoldenGunIsOfferedEverySecondTimeAfterLevel1002AndComesWithTheAd()
    {
        // The menu asks when it opens and each time the market closes.
        NewGame.Start();
        Menu.EditSave(data => data.levels["level_1002"].completed = true);
        // With level_1002 completed, the offer is already up when the menu opens, and the game is
        // paused.
        Assert.Equal(0f, UnityEngine.Time.timeScale);
        Press("GoldGunOffer", "HidePressed");
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        GameHost.Execute("call MainMenu MainMenuView marketButtonPressed");
        GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
        // The first market close after that shows no offer, and the second one does.
        Assert.Null(GameObject.Find(Panels + "GoldGunOffer(Clone)"));

        GameHost.Execute("call MainMenu MainMenuView marketButtonPressed");
        GameHost.Execute("call MainMenu MainMenuView backButtonPressed");
        Press("GoldGunOffer", "ButtonPressed");
        // Accepting gives the gun customization 1, closes the offer and resumes the game.
        Assert.Equal(1, Menu.Saved.weapons["gun"].customization);
        Assert.Null(GameObject.Find(Panels + "GoldGunOffer(Clone)"));
        Assert.Equal(1f, UnityEngine.Time.timeScale);
    }

    [Fact]
    public void SniperRifleForRatingTheGameComesOnReturnFromTheStore()
    {
        NewGame.Start();
        Menu.EditSave(data =>
        {
            data.xp = new GameData.XP(400);
            for (int i = 0; i < 3; i++)
                data.xp.IncrementLastViewLevel();
        });
        // The menu asks on every start; the offer comes every tenth time, counted across games.
        for (int i = 0; i < 10 && GameObject.Find(Panels + "SniperRifleOffer(Clone)") == null; i++)
            GameHost.Execute("call MainMenu MainMenuView CheckLevelUp");
        Assert.Equal(0f, UnityEngine.Time.timeScale);
        Press("SniperRifleOffer", "LikedIt");
        Press("SniperRifleOffer", "ButtonPressed");
        Assert.Contains("play.google.com", Application.lastOpenedURL);
        // Losing focus alone grants nothing. The rifle is granted, the offer closed and the game
        // resumed only once focus returns.
        GameHost.Execute("focus false");
        Assert.False(Menu.Saved.weapons["sniperrifle"].isBought);
        GameHost.Execute("focus true");
        Assert.True(Menu.Saved.weapons["sniperrifle"].isBought);
        Assert.Null(GameObject.Find(Panels + "SniperRifleOffer(Clone)"));
        Assert.Equal(1f, UnityEngine.Time.timeScale);
    }

    [Fact]
    public void FreeAmmoOfferBeforeALevelPaysWithTheAdAndStartsTheLevel()
    {
        NewGame.Start();
        ThirdLevelBriefing();
        GameData before = Menu.Saved;
        // Starting from the level_1003 briefing first shows the free ammo offer, with the game
        // paused.
        GameHost.Execute("click MainMenu/briefingScreen/startButton");
        Assert.Equal(0f, UnityEngine.Time.timeScale);
        Press("AmmoGrenadeOffer", "ButtonPressed");
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        // Accepting adds one grenade and some gun ammo, and 100 frames later the level is the
        // active scene.
        Assert.Equal(before.grenadeAmount + 1, Menu.Saved.grenadeAmount);
        Assert.True(Menu.Saved.weapons["gun"].ammo > before.weapons["gun"].ammo);
        GameHost.Frames(100);
        Assert.Equal("level_1003", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void NoGoldenGunBeforeLevel1002AndDecliningFreeAmmoStartsTheLevelWithoutIt()
    {
        NewGame.Start();
        // A fresh save has not completed level_1002, so no golden gun offer opens.
        Assert.Null(GameObject.Find(Panels + "GoldGunOffer(Clone)"));

        int ammo = Menu.Saved.weapons["gun"].ammo;
        ThirdLevelBriefing();
        GameHost.Execute("click MainMenu/briefingScreen/startButton");
        Press("AmmoGrenadeOffer", "HidePressed");
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        GameHost.Frames(100);
        Assert.Equal("level_1003", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Declining leaves the gun's ammo unchanged, and the level still starts.
        Assert.Equal(ammo, Menu.Saved.weapons["gun"].ammo);
    }

    [Fact]
    public void LowAmmoOfferGivesAClipWithTheAd()
    {
        // 12 rounds show as 12/0 on the reload label, and accepting the low-ammo offer turns that
        // into 12/12.
        LevelGame.Start("level_1003", data => data.weapons["gun"].ammo = 12);
        Assert.Equal("12/0", GameHost.Execute("text InGameCanvas/Controlls/Reload/Text"));
        GameHost.Execute("click InGameCanvas/HUD/LowAmmo");
        Assert.Equal(0f, UnityEngine.Time.timeScale);
        Press("AmmoGrenadeOffer", "ButtonPressed");
        Assert.Equal("12/12", GameHost.Execute("text InGameCanvas/Controlls/Reload/Text"));
        Assert.Equal(1f, UnityEngine.Time.timeScale);
    }
}

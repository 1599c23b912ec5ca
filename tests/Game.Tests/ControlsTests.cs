/*
 * Plays level_1003 through the HUD, sending down, drag and up pointer commands at screen points
 * and reading back the player, the camera and the HUD labels. The first test works each control in
 * turn, so each step starts from the state the previous step left. The second traces the order in
 * which first aid is paid for: a medkit, then hard money, then the offer window.
 */
using ThirdPersonCover;
using UnityEngine;
using Xunit;

public class ControlsTests
{
    /// <summary>A press (down, up) on a control at a screen point.</summary>
    static void Tap(string control, int x, int y)
    {
        GameHost.Execute("down InGameCanvas/Controlls/" + control + " " + x + " " + y);
        GameHost.Execute("up InGameCanvas/Controlls/" + control + " " + x + " " + y);
    }

    static string Rounds()
    {
        // The Reload label shows rounds in the clip over rounds in reserve.
        return GameHost.Execute("text InGameCanvas/Controlls/Reload/Text");
    }

    [Fact]
    public void TheHudControlsMoveTurnShootReloadSwitchAimThrowHealAndHide()
    {
        LevelGame.Start("level_1003", data => { data.weapons["uzi"].isBought = true; data.selectedWeapons.Add("uzi"); data.grenadeAmount = 2; });
        Transform player = LevelGame.Player.transform;

        // A 100-pixel drag to the right, held for 10 frames, must move the player between 2 and 3
        // units along x.
        GameHost.Execute("down InGameCanvas/Controlls/JoystickArea 200 200");
        GameHost.Execute("drag InGameCanvas/Controlls/JoystickArea 300 200");
        GameHost.Frames(10);
        GameHost.Execute("up InGameCanvas/Controlls/JoystickArea 300 200");
        GameHost.Frames(2);
        Assert.InRange(player.position.x, 2f, 3f);
        // Two frames after release, the motor must have no movement left.
        Assert.Equal(0f, player.GetComponent<CharacterMotor>().Movement.magnitude);

        Tap("Hide", 840, 110);
        Assert.True(player.GetComponent<CharacterMotor>().IsInCover);

        ThirdPersonCamera camera = GameObject.Find("PlayerCamera").GetComponent<ThirdPersonCamera>();
        float horizontal = camera.Horizontal;
        GameHost.Execute("down InGameCanvas/Controlls/AreaControl 900 400");
        GameHost.Execute("drag InGameCanvas/Controlls/AreaControl 1028 400");
        GameHost.Frames(1);
        // A 128-pixel horizontal drag turns the camera's Horizontal by 18, checked to three
        // decimals.
        Assert.Equal(horizontal + 18f, camera.Horizontal, 3);

        GameHost.Execute("down InGameCanvas/Controlls/FireControl 1140 160");
        GameHost.Frames(1);
        GameHost.Execute("up InGameCanvas/Controlls/FireControl 1140 160");
        // One shot from a 12-round clip gives 11/24, and reload then fills the clip from reserve,
        // giving 12/23.
        Assert.Equal("11/24", Rounds());
        Tap("Reload", 990, 610);
        Assert.Equal("12/23", Rounds());

        Tap("ChangeWeapon", 1140, 610);
        Assert.Equal("uzi", LevelGame.Player.currentWeapon.weaponName);
        // The uzi was bought and selected in the level setup and shows its own 30/90.
        Assert.Equal("30/90", Rounds());

        Tap("Aim", 990, 110);
        Assert.True(player.GetComponent<CharacterMotor>().IsZoomed);

        Tap("Throw", 1140, 310);
        // Two grenades were given, so one throw leaves 1.
        Assert.Equal("1", GameHost.Execute("text InGameCanvas/Controlls/Throw/Text"));

        LevelGame.Player.SetHealth(40f);
        Tap("MedKit", 140, 610);
        Assert.Equal(100f, LevelGame.Player.characterHealth);
        // Health goes from 40 to 100, and the medkit label then reads 2.
        Assert.Equal("2", GameHost.Execute("text InGameCanvas/Controlls/MedKit/Text"));
    }

    [Fact]
    public void FirstAidTakesAMedKitThenHardMoneyThenOffersAnAd()
    {
        LevelGame.Start("level_1003", data => { data.medKitAmount = 1; data.setHardMoneyAmount(1); });
        // The counts are read from the level's cached data, which the medkit button changes.
        IngameMoneyWeaponsData cached = MainInGameLogic.GetInstance().cachedGameData;
        LevelGame.Player.SetHealth(95f);
        Tap("MedKit", 140, 610);
        // At 95 health a tap does nothing: no health is gained and the medkit is kept.
        Assert.Equal(95f, LevelGame.Player.characterHealth);
        Assert.Equal(1, cached.medKitAmount);

        LevelGame.Player.SetHealth(40f);
        Tap("MedKit", 140, 610);
        // At 40 health the medkit is used first, giving 100 health, no medkit and hard money still
        // at 1.
        Assert.Equal(new[] { 100f, 0f, 1f }, new[] { LevelGame.Player.characterHealth, cached.medKitAmount, cached.hardMoneyAmount });
        LevelGame.Player.SetHealth(40f);
        Tap("MedKit", 140, 610);
        // With no medkit left, the next heal spends the single hard money.
        Assert.Equal(new[] { 100f, 0f, 0f }, new[] { LevelGame.Player.characterHealth, cached.medKitAmount, cached.hardMoneyAmount });
        // With no hard money left, the button shows its InsufficientGold marker.
        Assert.NotNull(GameObject.Find("InGameCanvas/Controlls/MedKit/InsufficientGold"));

        LevelGame.Player.SetHealth(40f);
        Tap("MedKit", 140, 610);
        // The fourth tap heals nothing, and pressing the offer window's button then heals to 100
        // while hard money stays at 0.
        Assert.Equal(40f, LevelGame.Player.characterHealth);
        GameHost.Execute("call ServiceCanvas/OffersPanels/HardMoneyReceiveOfferWindowRoot(Clone) HardMoneyReceiveOfferWindowRoot ButtonPressed");
        Assert.Equal(new[] { 100f, 0f }, new[] { LevelGame.Player.characterHealth, cached.hardMoneyAmount });
    }
}

using ThirdPersonCover;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ControlsTests
{
    static T Control<T>(string name) where T : Component
    {
        return GameHost.Find("InGameCanvas/Controlls/" + name).GetComponent<T>();
    }

    static PointerEventData At(float x, float y)
    {
        return new PointerEventData(EventSystem.current) { position = new Vector2(x, y) };
    }

    static string Rounds()
    {
        return GameHost.Execute("text InGameCanvas/Controlls/Reload/Text");
    }

    [Fact]
    public void TheHudControlsMoveTurnShootReloadSwitchAimThrowHealAndHide()
    {
        LevelGame.Start("level_1003", data => { data.weapons["uzi"].isBought = true; data.selectedWeapons.Add("uzi"); data.grenadeAmount = 2; });
        Transform player = LevelGame.Player.transform;

        JoysticController joystick = Control<JoysticController>("JoystickArea");
        joystick.OnPointerDown(At(200, 200));
        joystick.OnDrag(At(300, 200));
        GameHost.Frames(10);
        joystick.OnPointerUp(At(300, 200));
        GameHost.Frames(2);
        Assert.InRange(player.position.x, 2f, 3f);
        Assert.Equal(0f, player.GetComponent<CharacterMotor>().Movement.magnitude);

        Control<HideController>("Hide").OnPointerDown(At(840, 110));
        Assert.True(player.GetComponent<CharacterMotor>().IsInCover);

        ThirdPersonCamera camera = GameObject.Find("PlayerCamera").GetComponent<ThirdPersonCamera>();
        float horizontal = camera.Horizontal;
        CameraRotateController area = Control<CameraRotateController>("AreaControl");
        area.OnPointerDown(At(900, 400));
        area.OnDrag(At(1028, 400));
        GameHost.Frames(1);
        Assert.Equal(horizontal + 18f, camera.Horizontal, 3);

        ActionController fire = Control<ActionController>("FireControl");
        fire.OnPointerDown(At(1140, 160));
        GameHost.Frames(1);
        fire.OnPointerUp(At(1140, 160));
        Assert.Equal("11/24", Rounds());
        Control<ReloadController>("Reload").OnPointerDown(At(990, 610));
        Assert.Equal("12/23", Rounds());

        Control<ChangeWpnController>("ChangeWeapon").OnPointerDown(At(1140, 610));
        Assert.Equal("uzi", LevelGame.Player.currentWeapon.weaponName);
        Assert.Equal("30/90", Rounds());

        Control<AimController>("Aim").OnPointerDown(At(990, 110));
        Assert.True(player.GetComponent<CharacterMotor>().IsZoomed);

        Control<ThrowController>("Throw").OnPointerDown(At(1140, 310));
        Assert.Equal("1", GameHost.Execute("text InGameCanvas/Controlls/Throw/Text"));

        LevelGame.Player.SetHealth(40f);
        Control<FirstAidController>("MedKit").OnPointerDown(At(140, 610));
        Assert.Equal(100f, LevelGame.Player.characterHealth);
        Assert.Equal("2", GameHost.Execute("text InGameCanvas/Controlls/MedKit/Text"));
    }

    [Fact]
    public void FirstAidTakesAMedKitThenHardMoneyThenOffersAnAd()
    {
        LevelGame.Start("level_1003", data => { data.medKitAmount = 1; data.setHardMoneyAmount(1); });
        FirstAidController medKit = Control<FirstAidController>("MedKit");
        IngameMoneyWeaponsData cached = MainInGameLogic.GetInstance().cachedGameData;
        LevelGame.Player.SetHealth(95f);
        medKit.OnPointerDown(At(140, 610));
        Assert.Equal(95f, LevelGame.Player.characterHealth);
        Assert.Equal(1, cached.medKitAmount);

        LevelGame.Player.SetHealth(40f);
        medKit.OnPointerDown(At(140, 610));
        Assert.Equal(new[] { 100f, 0f, 1f }, new[] { LevelGame.Player.characterHealth, cached.medKitAmount, cached.hardMoneyAmount });
        LevelGame.Player.SetHealth(40f);
        medKit.OnPointerDown(At(140, 610));
        Assert.Equal(new[] { 100f, 0f, 0f }, new[] { LevelGame.Player.characterHealth, cached.medKitAmount, cached.hardMoneyAmount });
        Assert.True(medKit.container.insufficientGold.activeSelf);

        LevelGame.Player.SetHealth(40f);
        medKit.OnPointerDown(At(140, 610));
        Assert.Equal(40f, LevelGame.Player.characterHealth);
        GameHost.Call(Object.FindObjectOfType<HardMoneyReceiveOfferWindowRoot>().gameObject, "HardMoneyReceiveOfferWindowRoot", "ButtonPressed");
        Assert.Equal(new[] { 100f, 0f }, new[] { LevelGame.Player.characterHealth, cached.hardMoneyAmount });
    }
}

/*
 * Fight plays a level frame by frame. Each aiming or walking step feeds one value into
 * MainController and advances one frame through GameHost, and every loop is capped by a frame
 * count, so a stuck test fails on its assertions instead of hanging. EnemiesTests starts levels
 * through LevelGame and edits the save before the level runs. It then uses these helpers to check
 * that foes spawn out of view and come closer, that a companion follows and revives, and that a
 * level's second scenario waits for the first one's waves.
 */
using System;
using System.Linq;
using ThirdPersonCover;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's hands in a fight: turning the camera by drags, walking by the joystick, letting auto-fire shoot.</summary>
public static class Fight
{
    /// <summary>
    /// Sets the level's achievements up before it starts and gives the gun 400 rounds.
    /// </summary>
    public static void Objectives(GameData data, string level)
    {
        AchievementsGenerator.SetupAchievementsBeforeGameForCurrentGameLevel(data, level);
        data.weapons["gun"].ammo = 400;
    }

    /// <summary>
    /// Only foes that are initialized and in the Active state count, so dead foes and foes not yet
    /// initialized are skipped both by aiming and by the tests' counts.
    /// </summary>
    public static CharacterMain[] Foes()
    {
        return UnityEngine.Object.FindObjectsOfType<CharacterMain>()
            .Where(c => c.myFraction == Fraction.Foe && c.amIInitialized && c.GetCurrentCharacterState() == CharacterStates.Active).ToArray();
    }

    /// <summary>One drag of the camera toward the point, one frame.</summary>
    public static void Look(Vector3 point)
    {
        ThirdPersonCamera camera = GameObject.Find("PlayerCamera").GetComponent<ThirdPersonCamera>();
        Vector3 d = point - camera.transform.position;
        // Atan2(x, z) measures yaw from +z toward +x. The pitch is negated because in Unity a
        // positive x rotation tilts the view down.
        float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
        float pitch = -(float)(Math.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * 180 / Math.PI);
        // The horizontal value wraps the yaw gap into -1..1. C# % keeps the sign of its left
        // operand, hence the +540: a gap of -90 gives (-90 + 540) % 360 = 90, then 90/180 − 1 =
        // -0.5, and a gap of 0 gives 0. The vertical value is the pitch gap over 90 degrees.
        MainController.instance.ControllerValueChange(MainController.ControllerType.CameraRotation,
            new Vector2(((yaw - camera.Horizontal) % 360f + 540f) % 360f / 180f - 1f, (camera.Vertical - pitch) / 90f));
        GameHost.Frames(1);
    }

    /// <summary>Looks at the nearest live foe (at its head or body), else ahead along +z, until done or the frames run out.</summary>
    public static void Shoot(Func<bool> done, bool head = false, int frames = 3000)
    {
        // Each pass aims once and Look advances exactly one frame, so frames bounds the time
        // spent. The target is picked again every frame as the nearest foe by squared distance.
        for (int i = 0; i < frames && !done(); i++)
        {
            Vector3 player = MainProcessLogic.GetPlayer().transform.position;
            CharacterMain foe = Foes().OrderBy(f => (f.transform.position - player).sqrMagnitude).FirstOrDefault();
            // With no foe alive, the view is held level at eye height 1.6, 20 units ahead along
            // +z.
            if (foe == null)
                Look(player + new Vector3(0f, 1.6f, 20f));
            else
                Look(foe.transform.position + Vector3.up * (head ? 1.8f : 1f));
        }
    }

    /// <summary>Looks at each target in turn until every one is destroyed.</summary>
    public static void ShootDown(GameObject[] targets, int frames = 1000)
    {
        // t != null uses UnityEngine.Object's equality, under which destroyed objects compare
        // equal to null, so a target drops out once it is destroyed.
        for (int i = 0; i < frames && targets.Any(t => t != null); i++)
            Look(targets.First(t => t != null).transform.position);
    }

    /// <summary>Holds the joystick toward the point until the player is there.</summary>
    public static void WalkTo(Vector3 point, float near = 0.5f)
    {
        for (int i = 0; i < 1000; i++)
        {
            Transform player = MainProcessLogic.GetPlayer().transform;
            Vector3 d = point - player.position;
            d.y = 0f;
            // Only the horizontal gap counts, since y was zeroed. The default stop distance is
            // 0.5.
            if (d.magnitude < near)
                break;
            Transform camera = GameObject.Find("PlayerCamera").transform;
            // The camera's axes are flattened onto the ground, so the joystick vector is relative
            // to where the camera faces.
            Vector3 forward = Vector3.ProjectOnPlane(camera.forward, Vector3.up).normalized;
            Vector3 right = Vector3.ProjectOnPlane(camera.right, Vector3.up).normalized;
            // The stick is at full deflection until the player is within 1 unit, then it scales
            // with distance: 0.8 away gives a magnitude of 0.8.
            MainController.instance.ControllerValueChange(MainController.ControllerType.JoysticPosition,
                new Vector2(Vector3.Dot(d, right), Vector3.Dot(d, forward)).normalized * Mathf.Min(1f, d.magnitude));
            GameHost.Frames(1);
        }
        // The stick is released here, also when the 1000 frames run out, so the player does not
        // keep walking into later steps.
        MainController.instance.ControllerValueChange(MainController.ControllerType.JoysticPosition, Vector2.zero);
    }

    public static void Until(Func<bool> done, int frames = 600)
    {
        for (int i = 0; i < frames && !done(); i++)
            GameHost.Frames(1);
    }

    /// <summary>
    /// Matches the exact text of any FlyMessage on screen.
    /// </summary>
    public static bool Shown(string message)
    {
        return UnityEngine.Object.FindObjectsOfType<FlyMessage>().Any(m => m.GetComponent<Text>().text == message);
    }
}

public class EnemiesTests
{
    [Fact]
    public void WavesComeOutOfViewShootAndAreShotDown()
    {
        LevelGame.Start("level_1002", data => { Fight.Objectives(data, "level_1002"); data.secondLevelTutorComplete = true; });
        // The single foe first spawns more than the camera's field of view away from where the
        // camera faces.
        Fight.Until(() => Fight.Foes().Length > 0);
        CharacterMain foe = Fight.Foes().Single();
        Camera camera = MainController.instance.GetPlayerCamera_camera();
        Assert.True(Vector3.Angle(camera.transform.forward, foe.transform.position - camera.transform.position) > camera.fieldOfView);

        float distance = (foe.transform.position - LevelGame.Player.transform.position).magnitude;
        // Waiting for its clip to drop below 12 shows that it has fired. By then it must also be
        // closer than it was at spawn.
        Fight.Until(() => foe.currentWeapon != null && foe.currentWeapon.GetWeaponResource().rounds < 12);
        Assert.True((foe.transform.position - LevelGame.Player.transform.position).magnitude < distance);
        Assert.True(foe.currentWeapon.GetWeaponResource().rounds < 12);

        // Aiming at the head kills it for one headshot, a HEADSHOT! message and 1 of the 6 kills.
        // Four frames later the remaining count of 5 shows.
        Fight.Shoot(() => foe.GetCurrentCharacterState() == CharacterStates.Dead, head: true);
        Assert.Equal(CharacterStates.Dead, foe.GetCurrentCharacterState());
        Assert.Equal(1f, MainInGameLogic.GetInstance().mainAchievements.GetcurrentAchievementValue(MainInGameLogic.WhatToDoAchievement.DoHeadshots));
        Assert.True(Fight.Shown("HEADSHOT!"));
        Assert.Equal("1/6", GameHost.Execute("text InGameCanvas/HUD/OnScreenAchievementsRoot/DoKills/Progress"));
        GameHost.Frames(4);
        Assert.True(Fight.Shown("5 enemies left"));
    }

    [Fact]
    public void CompanionFollowsIsKnockedOutAndRevives()
    {
        // team[0] = 1 brings a companion into the level. The comics are skipped before waiting for
        // it to spawn.
        LevelGame.Start("level_1001", data => data.team[0] = 1);
        GameHost.Execute("click Comics/ComicsCanvas/SkipButton");
        Fight.Until(() => UnityEngine.Object.FindObjectsOfType<CompanionCharacterController>().Length > 0);
        CharacterMain companion = UnityEngine.Object.FindObjectsOfType<CompanionCharacterController>().Single().GetComponent<CharacterMain>();
        Fight.WalkTo(new Vector3(0f, 0f, 12f));
        GameHost.Frames(60);
        // After walking to (0, 0, 12) and 60 more frames, the companion must be within 4 units.
        Assert.InRange((companion.transform.position - LevelGame.Player.transform.position).magnitude, 0f, 4f);

        companion.GetDamage(1000f, null); // a foe's burst
        // Heavy damage leaves the companion Inactive rather than Dead. Within 400 frames it must
        // be Active again at full health.
        Assert.Equal(CharacterStates.Inactive, companion.GetCurrentCharacterState());
        GameHost.Frames(4);
        Assert.Equal("Companion unconscious", GameHost.Execute("text ServiceCanvas/InfoMessageBox/text"));
        Fight.Until(() => companion.GetCurrentCharacterState() == CharacterStates.Active, 400);
        Assert.Equal(CharacterStates.Active, companion.GetCurrentCharacterState());
        Assert.Equal(companion.maxCharacterHealth, companion.characterHealth);
    }

    [Fact]
    public void SecondScenarioWaitsForTheFirstOnesWavesToEnd()
    {
        LevelGame.Start("level_1003", data => { Fight.Objectives(data, "level_1003"); data.grenadeAmount = 1; });
        // born counts every foe that has spawned, dead or alive, so the counts below track spawns,
        // not survivors.
        Func<CharacterMain[]> born = () => UnityEngine.Object.FindObjectsOfType<CharacterMain>().Where(c => c.myFraction == Fraction.Foe).ToArray();
        // Six foes are killed first. At that point the level reports 50 percent progress, and no
        // seventh foe exists yet.
        Fight.Shoot(() => born().Count(c => c.amIInitialized && c.GetCurrentCharacterState() == CharacterStates.Dead) == 6);
        GameHost.Frames(4);
        Assert.Equal(6, born().Length);
        Assert.Equal(50, MainInGameLogic.GetInstance().mainvariables.progressPercent);
        Fight.Until(() => born().Length == 7);
        // The seventh spawn comes with the wave trigger activated and the Waves object no longer
        // found.
        Assert.True(UnityEngine.Object.FindObjectOfType<NewWaveEventTrigger>().IsEventActivated);
        Assert.Null(GameObject.Find("Waves"));

        // Its bots come at its two points in turn, the third at the first again.
        Fight.Until(() => born().Length == 9);
        Assert.Equal(9, born().Length);
        // Its first wave ends once they are born; a grenade that kills two of them with the first of its second wave
        // does not end the second before the rest of its bots are born.
        Fight.Until(() => born().Length == 10);
        // The player walks to (-15, 0, -7) and faces the nearest foe. Pressing and releasing the
        // Throw control at the same screen point throws the one grenade the save was given.
        Fight.WalkTo(new Vector3(-15f, 0f, -7f));
        Fight.Look(Fight.Foes().OrderBy(f => (f.transform.position - LevelGame.Player.transform.position).sqrMagnitude).First().transform.position);
        GameHost.Execute("down InGameCanvas/Controlls/Throw 1140 310");
        GameHost.Execute("up InGameCanvas/Controlls/Throw 1140 310");
        // Nine foes are dead right after the throw, and spawning still goes on to 12.
        Assert.Equal(9, born().Count(c => c.GetCurrentCharacterState() == CharacterStates.Dead));
        Fight.Until(() => born().Length == 12);
        Assert.Equal(12, born().Length);
    }
}

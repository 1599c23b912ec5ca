using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ZzWavesProbe
{
    readonly ITestOutputHelper o;
    public ZzWavesProbe(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Probe()
    {
        Application.logMessageReceived += (c, st, t) => { if (t == LogType.Exception || t == LogType.Error) o.WriteLine("LOG " + c + " " + st.Split('\n').FirstOrDefault()); };
        LevelGame.Start("level_1002", data => { Fight.Objectives(data, "level_1002"); data.secondLevelTutorComplete = true; });
        for (int i = 0; i < 60; i++)
        {
            Fight.Shoot(() => MainInGameLogic.GetInstance().gameState == MainInGameLogic.GameState.win, frames: 50);
            o.WriteLine($"{i} state {MainInGameLogic.GetInstance().gameState} foes {Fight.Foes().Length} dead {UnityEngine.Object.FindObjectsOfType<CharacterMain>().Count(c => c.myFraction == Fraction.Foe && c.GetCurrentCharacterState() == CharacterStates.Dead)} php {LevelGame.Player.characterHealth} rounds {LevelGame.Player.currentWeapon?.GetWeaponResource().rounds} t {UnityEngine.Time.time} ts {UnityEngine.Time.timeScale} prog {MainInGameLogic.GetInstance().mainvariables.progressPercent}");
            if (MainInGameLogic.GetInstance().gameState == MainInGameLogic.GameState.win) break;
            if (i == 14) {
                var cam = GameObject.Find("PlayerCamera").transform; o.WriteLine($"cam {cam.position} fwd {cam.forward}");
                foreach (var c in UnityEngine.Object.FindObjectsOfType<CharacterMain>()) { var m = c.GetComponent<ThirdPersonCover.CharacterMotor>(); var rc = c.GetComponent<RootCharacterController>(); o.WriteLine($"  {c.name} {c.myFraction} {c.GetCurrentCharacterState()} pos {c.transform.position} hp {c.characterHealth} fire {m.FireTarget} ray {rc.GetAimRay().origin} {rc.GetAimRay().direction} mission {c.GetComponent<MobAI>()?.debugMissionInfo.type} rounds {c.currentWeapon?.GetWeaponResource().rounds}"); }
                var hits = new RaycastHit[16]; int n = Physics.RaycastNonAlloc(new Ray(cam.position, cam.forward), hits, 260, -5, QueryTriggerInteraction.Collide);
                for (int k = 0; k < n; k++) o.WriteLine($"  hit {hits[k].collider.name} root {hits[k].transform.root.name} d {hits[k].distance}");
            }
        }
        for (int i = 0; i < 20; i++) { GameHost.Frames(50); o.WriteLine($"panel {UnityEngine.Object.FindObjectOfType<LevelCompleteModalPanel>()} t {UnityEngine.Time.time} rt {UnityEngine.Time.realtimeSinceStartup}"); }
    }
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;
public class ZzOffersProbe
{
    [Fact]
    public void Probe()
    {
        StandIn.Reset();
        LevelGame.Start("level_1003", data => data.weapons["gun"].ammo = 12);
        LowAmmo low = Object.FindObjectOfType<LowAmmo>();
        if (low == null) { GameObject go = new GameObject("LowAmmoProbe"); go.AddComponent<Image>(); low = go.AddComponent<LowAmmo>(); GameHost.Frames(1); }
        System.Console.WriteLine("PROBE before " + GameHost.Execute("text InGameCanvas/Controlls/Reload/Text"));
        low.OnPointerClick(null);
        GameHost.Frames(2);
        System.Console.WriteLine("PROBE ts " + UnityEngine.Time.timeScale);
        GameHost.Execute("call ServiceCanvas/OffersPanels/AmmoGrenadeOffer(Clone) AmmoGrenadeOffer ButtonPressed");
        GameHost.Frames(30);
        foreach (var r in LevelGame.Player.characterWeaponsSet.weaponResources) System.Console.WriteLine("PROBE res " + r.inGameWeaponName + " bought=" + r.isBought + " slot=" + r.isWeaponinSlot + " rounds=" + r.rounds + " all=" + r.allHavingrounds);
        System.Console.WriteLine("PROBE after " + GameHost.Execute("text InGameCanvas/Controlls/Reload/Text") + " ts " + UnityEngine.Time.timeScale);
    }
}

using System.Collections.Generic;

/// <summary>
/// The level's copy of the save's money, med kits, gang and ammo. The level spends and earns on
/// this copy; SaveToGameData writes it back to the save (on leaving to the map). Ammo is kept per
/// in-game weapon name as clip plus reserve; the thrown weapon's count is the save's
/// grenadeAmount.
/// </summary>
public class IngameMoneyWeaponsData
{
    public int softMoneyAmount;
    /// <summary>
    /// Coins picked up in this level; they are already counted in softMoneyAmount.
    /// </summary>
    public int softMoneyAmountReceivedInlevel;
    public int hardMoneyAmount;
    public int medKitAmount;
    public int XPFromLevel;
    public int gangSelected;
    public int[] team;
    public Dictionary<string, int> weaponsRounds = new Dictionary<string, int>();

    public IngameMoneyWeaponsData(GameData _gameData)
    {
        softMoneyAmount = _gameData.getSoftMoneyAmount();
        softMoneyAmountReceivedInlevel = 0;
        hardMoneyAmount = _gameData.getHardMoneyAmount();
        medKitAmount = _gameData.medKitAmount;
        XPFromLevel = 0;
        gangSelected = _gameData.gangSelected;
        team = (int[])_gameData.team.Clone();

        foreach (KeyValuePair<string, GameData.Weapon> pair in _gameData.weapons)
        {
            string inGameName = DataTransferGateway.WeaponNameTransfer(pair.Key, DataTransferGateway.TransferDirection.MenuToGame);
            weaponsRounds[inGameName] = inGameName == "throwweapon" ? _gameData.grenadeAmount : pair.Value.ammo;
        }
    }

    /// <summary>
    /// Stores a weapon's whole ammo (clip plus reserve) under its in-game name.
    /// </summary>
    public void SetNewRoundsValue(string _inGameWeaponName, int _rounds)
    {
        weaponsRounds[_inGameWeaponName.ToLower()] = _rounds;
    }

    public void SaveToGameData(GameData _gameData)
    {
        _gameData.setSoftMoneyAmount(softMoneyAmount);
        _gameData.setHardMoneyAmount(hardMoneyAmount);
        _gameData.medKitAmount = medKitAmount;
        _gameData.gangSelected = gangSelected;
        _gameData.team = (int[])team.Clone();

        foreach (KeyValuePair<string, int> pair in weaponsRounds)
        {
            string menuName = DataTransferGateway.WeaponNameTransfer(pair.Key, DataTransferGateway.TransferDirection.GameToMenu);
            _gameData.weapons[menuName].ammo = pair.Value;
            if (pair.Key == "throwweapon")
            {
                _gameData.grenadeAmount = pair.Value;
            }
        }
    }
}

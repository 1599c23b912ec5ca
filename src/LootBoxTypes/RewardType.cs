/*
 * Loot box reward kinds, passed to collectLootBoxReward on both the presenter and the view.
 */
namespace LootBoxTypes
{
    public enum RewardType
    {
        energy,
        ammo,
        grenades,
        softmoney,
        hardmoney
    }
}

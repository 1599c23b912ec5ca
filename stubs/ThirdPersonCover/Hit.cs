// Stand-in for the cover-shooter asset's ThirdPersonCover.Hit (the data of one hit), written from the game's calls.
namespace ThirdPersonCover
{
    public struct Hit
    {
        public float Damage;
    }
}

using Assets.STORE;

namespace Assets
{
    /// <summary>
    /// How a zombie died, as RoundStatsController.RegisterZombieKilled counts it.
    /// </summary>
    public class DeathInfo
    {
        public WeaponType WeaponType;
        public bool WasHeadShot;
    }
}

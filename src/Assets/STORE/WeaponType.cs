namespace Assets.STORE
{
    /// <summary>
    /// The weapons a zombie can be killed with; Axe and Katana are melee.
    /// </summary>
    public enum WeaponType
    {
        Pistol,
        Axe,
        Katana
    }
}

/*
 * Reads and writes the player's money straight through GamePrefs under one fixed key, with no
 * cached copy, so a balance never set reads 0.
 */
namespace Assets.STORE
{
    /// <summary>
    /// The player's money, kept through GamePrefs.
    /// </summary>
    public static class Inventory
    {
        private const string MoneyKey = "MoneyKey";

        public static int Money
        {
            get
            {
                return GamePrefs.GetInt(MoneyKey);
            }
            set
            {
                GamePrefs.SetInt(MoneyKey, value);
            }
        }
    }
}

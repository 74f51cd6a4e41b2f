/*
 * Stores lifetime combat totals, per-round counters, per-round quest experience and a quit counter
 * through GamePrefs. The per-round counters and RoundsQuestExp feed
 * CalculateLastRoundExpiriencePoints, which weights them into experience. ResetRoundStats zeroes
 * them for the next round. Because every accessor writes straight to storage, round values stay
 * readable after the round ends, until they are reset. Nothing in this class adds the round
 * counters into the lifetime totals.
 */
using UnityEngine;

public static class PlayerStatsPrefs
{
    #region Keys
    private const string ZombiesKilledKey = "zombiesKilledKey";
    /// <summary>
    /// The stored key strings keep their own spelling, which differs from the property names.
    /// Renaming a string loses the counts saved under it.
    /// </summary>
    private const string HeadshootsScoredKey = "headshottsKey";
    private const string MelleKillsKey = "MelleKilsKey";
    private const string RoundPlayedKey = "roundPlayedKey";

    private const string ZombiesKilledInRoundKey = "ZombiesKilledInRoundKey";
    private const string HeadshootsScoredInRoundKey = "HeadshootsScoredInRoundKey";
    private const string MelleKillsInRoundKey = "MelleKillsInRoundKey";

    private const string RoundQuestExpKey = "RoundQuestExpKey";

    private const string GameQuitedKey = "GameQuitedKey";
    #endregion

    /// <summary>
    /// RoundStatsController counts every kill in ZombiesKilledInRound and also counts it as melee
    /// or headshot. A melee kill therefore earns 8 + 4 = 12 and a headshot kill earns 8 + 2 = 10.
    /// </summary>
    public const int ZombieKilledExpMultiplier = 8;
    public const int HeadShotsExpMultiplier = 2;
    public const int MelleKillsExpMultiplier = 4;

    /// <summary>
    /// Reads the stored round counters, so call it before ResetRoundStats. For example, 10 kills, 3
    /// headshots, 2 melee kills and 15 quest experience give 80 + 6 + 8 + 15 = 109.
    /// </summary>
    public static int CalculateLastRoundExpiriencePoints()
    {
        int zombieKilled = ZombiesKilledInRound * ZombieKilledExpMultiplier;
        int headshots = HeadshotsScoredInRound * HeadShotsExpMultiplier;
        int melleKills = MelleKillsInRound * MelleKillsExpMultiplier;
        return zombieKilled + headshots + melleKills + RoundsQuestExp;
    }


    #region setters and getters
    public static int ZombiesKilled
    {
        get
        {
            return GamePrefs.GetInt(ZombiesKilledKey);
        }
        set
        {
            GamePrefs.SetInt(ZombiesKilledKey, value);
        }
    }


    public static int HeadshotsScored
    {
        get
        {
            return GamePrefs.GetInt(HeadshootsScoredKey);
        }
        set
        {
            GamePrefs.SetInt(HeadshootsScoredKey, value);
        }
    }

    public static int MelleKills
    {
        get
        {
            return GamePrefs.GetInt(MelleKillsKey);
        }
        set
        {
            GamePrefs.SetInt(MelleKillsKey, value);
        }
    }

    public static int ZombiesKilledInRound
    {
        get
        {
            return GamePrefs.GetInt(ZombiesKilledInRoundKey);
        }
        set
        {
            GamePrefs.SetInt(ZombiesKilledInRoundKey, value);
        }
    }


    public static int HeadshotsScoredInRound
    {
        get
        {
            return GamePrefs.GetInt(HeadshootsScoredInRoundKey);
        }
        set
        {
            GamePrefs.SetInt(HeadshootsScoredInRoundKey, value);
        }
    }

    public static int MelleKillsInRound
    {
        get
        {
            return GamePrefs.GetInt(MelleKillsInRoundKey);
        }
        set
        {
            GamePrefs.SetInt(MelleKillsInRoundKey, value);
        }
    }


    public static int RoundsPlayed
    {
        get
        {
            return GamePrefs.GetInt(RoundPlayedKey);
        }
        set
        {
            GamePrefs.SetInt(RoundPlayedKey, value);
        }
    }

    public static int RoundsQuestExp
    {
        get
        {
            return GamePrefs.GetInt(RoundQuestExpKey);
        }
        set
        {
            GamePrefs.SetInt(RoundQuestExpKey, value);
        }
    }

    /// <summary>
    /// A plain stored int. Nothing in this class changes it.
    /// </summary>
    public static int GameQuited
    {
        get
        {
            return GamePrefs.GetInt(GameQuitedKey);
        }
        set
        {
            GamePrefs.SetInt(GameQuitedKey, value);
        }
    }
    #endregion

    /// <summary>
    /// Clears the same four values that RoundStatsController.Start clears. Setting
    /// ZombiesKilledInRound to 0 also brings back the 200-damage pistol in the forest scene.
    /// </summary>
    public static void ResetRoundStats()
    {
        HeadshotsScoredInRound = 0;
        MelleKillsInRound = 0;
        ZombiesKilledInRound = 0;
        RoundsQuestExp = 0;
    }
}

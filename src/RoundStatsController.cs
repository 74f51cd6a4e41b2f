/*
 * Counts kills in the current round. It zeroes the per-round stats at Start, then on each reported
 * death increments the kill counter and credits it as either a melee kill or a headshot. On the
 * fifth kill it shows a warning and lowers the player's hit points.
 */
using UnityEngine;
using Assets.STORE;

public class RoundStatsController : MonoBehaviour {

    [SerializeField]
    private FPSPlayer _fpsPlayer;

	// Use this for initialization
	void Start () 
    {
        PlayerStatsPrefs.ZombiesKilledInRound = 0;
        PlayerStatsPrefs.MelleKillsInRound = 0;
        PlayerStatsPrefs.HeadshotsScoredInRound = 0;
        PlayerStatsPrefs.RoundsQuestExp = 0;
	}

    public void RegisterZombieKilled(Assets.DeathInfo deathInfo)
    {
        PlayerStatsPrefs.ZombiesKilledInRound++;

        // Runs only on exactly the fifth kill. Maximum and current hit points both become 50 +
        // AttackResistance, which drops the extra 100 granted at start and also refills a wounded
        // player to that new maximum.
        if(PlayerStatsPrefs.ZombiesKilledInRound == 5)
        {
            Game.MessageWindow.ShowMessage("ZOMBIES ARE GETTING STRONGER!", false);
            _fpsPlayer.maximumHitPoints = 50 + Assets.Scripts.PlayerSkillsPrefs.AttackResistance;
            _fpsPlayer.hitPoints = 50 + Assets.Scripts.PlayerSkillsPrefs.AttackResistance;
        }

        // The melee check comes first, so an axe or katana headshot counts only as a melee kill.
        if (deathInfo.WeaponType == WeaponType.Axe || deathInfo.WeaponType == WeaponType.Katana)
        {
            PlayerStatsPrefs.MelleKillsInRound++;
        }
        else if (deathInfo.WasHeadShot)
        {
            PlayerStatsPrefs.HeadshotsScoredInRound++;
        }
    }
}

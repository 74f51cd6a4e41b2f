/*
 * Shows the results of the round just played and feeds them into the player's totals.
 * ShowRoundStats, run from Start, reads the round counts from PlayerStatsPrefs unless FromPrefs is
 * off. It fills the count, experience and money texts, adds the money to
 * Assets.STORE.Inventory.Money and passes the round's experience to PlayerSkillsView for its
 * progress animation. 0.2 s later, UpdatePlayerStats adds the counts to the lifetime stats and
 * refreshes the money shown in the top bar.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoundStats : MonoBehaviour
{
    public Text ZombieKilledText;
    public Text HeadShotsText;
    public Text MelleKillsText;

    public int MoneyEarnedMultiplier;

    public Text ZombieKilledExp;
    public Text HeadShotsExp;
    public Text MelleKillsExp;
    public Text QuestsExpText;
    public Text MoneyEarnedText;
    public Text ExpSum;

    public int ZombieKilled;
    public int HeadShots;
    public int MelleKills;
    public int QuestsExp;

    [SerializeField]
    private PlayerSkillsView _playerSkills;
    [SerializeField]
    private PlayerStatsView _playerStats;
    public TopBarInfo TopBarInfo;

    public bool FromPrefs = true;

    private void Start()
    {
        ShowRoundStats();
    }

    void ShowRoundStats()
    {
        if (FromPrefs)
        {
            ZombieKilled = PlayerStatsPrefs.ZombiesKilledInRound;
            HeadShots = PlayerStatsPrefs.HeadshotsScoredInRound;
            MelleKills = PlayerStatsPrefs.MelleKillsInRound;
            QuestsExp = PlayerStatsPrefs.RoundsQuestExp;
        }
        // RoundsPlayed is only increased later in UpdatePlayerStats, so this event is sent just
        // for the very first round.
        if (PlayerStatsPrefs.RoundsPlayed == 0)
        {
            UnityAnalytics.CustomEvent("Z killed in 1 round", new Dictionary<string, object> {
                { "ZombieKilled", ZombieKilled }
            });
        }
        // Invoked by name with a delay, so renaming UpdatePlayerStats silently stops the lifetime
        // stats from updating.
        Invoke("UpdatePlayerStats", 0.2f);
        ZombieKilledText.text = ZombieKilled.ToString();
        HeadShotsText.text = HeadShots.ToString();
        MelleKillsText.text = MelleKills.ToString();

        // The experience texts always use the stored round counts, even when FromPrefs is false
        // and the shown counts differ.
        ZombieKilledExp.text = (PlayerStatsPrefs.ZombiesKilledInRound * PlayerStatsPrefs.ZombieKilledExpMultiplier) + " xp";
        HeadShotsExp.text = (PlayerStatsPrefs.HeadshotsScoredInRound * PlayerStatsPrefs.HeadShotsExpMultiplier) + " xp";
        MelleKillsExp.text = (PlayerStatsPrefs.MelleKillsInRound * PlayerStatsPrefs.MelleKillsExpMultiplier) + " xp";
        QuestsExpText.text = QuestsExp + " xp";

        var exp = PlayerStatsPrefs.CalculateLastRoundExpiriencePoints();
        ExpSum.text = exp + " xp";

        // Money is kills times MoneyEarnedMultiplier, so 12 kills at 5 gives 60 $.
        var money = ZombieKilled * MoneyEarnedMultiplier;
        MoneyEarnedText.text = money + " $";
        Assets.STORE.Inventory.Money += money;

        _playerSkills.UpdateLevelProgressBar(exp);
    }

    void UpdatePlayerStats()
    {
        _playerStats.AddToStatsZombieKilled(ZombieKilled);
        _playerStats.AddToStatsHeadShot(HeadShots);
        _playerStats.AddToStatsMelleKills(MelleKills);
        _playerStats.AddToStatsRoundPlayed();

        TopBarInfo.RefreshMoney();
    }
}

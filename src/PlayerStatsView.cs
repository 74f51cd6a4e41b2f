/*
 * Keeps lifetime counts of kills, headshots, melee kills and rounds played. Start loads them from
 * PlayerStatsPrefs, and each change is written straight back. The Add methods only change the
 * stored numbers. The labels are redrawn, each with an Enlarge effect, when AddToStatsRoundPlayed
 * runs, so that call shows the results of the other Add calls made before it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatsView : MonoBehaviour
{

    public Text ZombieKilled;
    public Text HeadShot;
    public Text MelleKills;
    public Text RoundPlayed;

    private int _zombieKilled;
    private int _headShot;
    private int _melleKills;
    private int _roundPlayed;

    void Start()
    {
        _zombieKilled = PlayerStatsPrefs.ZombiesKilled;
        ZombieKilled.text = _zombieKilled.ToString();

        _headShot = PlayerStatsPrefs.HeadshotsScored;
        HeadShot.text = _headShot.ToString();

        _melleKills = PlayerStatsPrefs.MelleKills;
        MelleKills.text = _melleKills.ToString();

        _roundPlayed = PlayerStatsPrefs.RoundsPlayed;
        RoundPlayed.text = _roundPlayed.ToString();
    }

    /// <summary>
    /// The value is added as given; the label waits for Refresh.
    /// </summary>
    public void AddToStatsZombieKilled(int value) {
        _zombieKilled += value;
        PlayerStatsPrefs.ZombiesKilled = _zombieKilled;
    }

    public void AddToStatsHeadShot(int value) {
        _headShot += value;
        PlayerStatsPrefs.HeadshotsScored = _headShot;
    }

    public void AddToStatsMelleKills(int value) {
        _melleKills += value;
        PlayerStatsPrefs.MelleKills = _melleKills;
    }

    /// <summary>
    /// Counts one round, saves it and then refreshes all four labels together.
    /// </summary>
    public void AddToStatsRoundPlayed()
    {
        _roundPlayed++;
        PlayerStatsPrefs.RoundsPlayed = _roundPlayed;
        Refresh();
    }

    void Refresh()
    {
        ZombieKilled.text = _zombieKilled.ToString();
        ZombieKilled.GetComponent<Enlarge>().StartEnlarge();
        HeadShot.text = _headShot.ToString();
        HeadShot.GetComponent<Enlarge>().StartEnlarge();
        MelleKills.text = _melleKills.ToString();
        MelleKills.GetComponent<Enlarge>().StartEnlarge();
        RoundPlayed.text = _roundPlayed.ToString();
        RoundPlayed.GetComponent<Enlarge>().StartEnlarge();
    }
}

/*
 * Switches the menu between a stats tab and a settings tab. It hides whichever tab
 * CurrentWindowActive holds, shows the other and enlarges the chosen tab's label. Inside the stats
 * tab it shows the last round's stats alone when sceneLoaded reports a game played this session.
 * Otherwise it shows the rankings, badges and quests windows instead, and SkipButtonClicked moves
 * from the round stats to those windows. It can also ask the three ranking lists to refresh the
 * current player's name.
 */
using UnityEngine;
using UnityEngine.CrossPlatformInput;
using UnityEngine.UI;

public class MenuTabsController : MonoBehaviour {
    public GameObject StatsTab;
    public GameObject SettingsTab;

    public GameObject RoundStats;
    public GameObject RankingsWindow;
    public GameObject BadgesListViewWindow;
    public GameObject QuestsWindow;

    public Text StatsText;
    public Text SettingsText;

    public GameObject CurrentWindowActive;

    public SceneLoaded sceneLoaded;

    public ExpirienceRankList TopRankings;
    public ExpirienceRankList TopRankingsAlone;
    public ExpirienceRankList PlayerRankings;

    public SettingsController SettingsController;

    /// <summary>
    /// CurrentWindowActive must be set before either Show method runs, because each one calls
    /// SetActive on it first.
    /// </summary>
    public void Start() {
        CurrentWindowActive = StatsTab;
    }

    public void SkipButtonClicked() {
        RoundStats.SetActive(false);
        RankingsWindow.SetActive(true);
        BadgesListViewWindow.SetActive(true);
        QuestsWindow.SetActive(true);
    }

    void ShowWithoutRoundStats() {
        RoundStats.SetActive(false);
        RankingsWindow.SetActive(true);
        BadgesListViewWindow.SetActive(true);
        QuestsWindow.SetActive(true);
    }

    void ShowWithRoundStats() {
        RoundStats.SetActive(true);
        RankingsWindow.SetActive(false);
        BadgesListViewWindow.SetActive(false);
        QuestsWindow.SetActive(false);
    }

    public void ShowStatsWindow() {
        ShowTabsLabels();
        CurrentWindowActive.SetActive(false);
        StatsTab.SetActive(true);
        CurrentWindowActive = StatsTab;
        StatsText.fontSize = 22;
        SettingsText.fontSize = 16;

        if (sceneLoaded.WasGamePlayedInThisSession) {
            ShowWithRoundStats();
        }
        else {
            ShowWithoutRoundStats();
        }
    }

    public void ShowSettingsWindow() {
        // The controls layout is refreshed before the settings tab appears, so the preview matches
        // the stored placement preferences.
        SettingsController.RefreshControllsPlacement();
        ShowTabsLabels();
        CurrentWindowActive.SetActive(false);
        SettingsTab.SetActive(true);
        CurrentWindowActive = SettingsTab;
        SettingsText.fontSize = 22;
        StatsText.fontSize = 16;
    }

    private void ShowTabsLabels()
    {
        StatsText.gameObject.SetActive(true);
        SettingsText.gameObject.SetActive(true);
    }

    private void HideTabsLabels()
    {
        StatsText.gameObject.SetActive(false);
        SettingsText.gameObject.SetActive(false);
    }

    /// <summary>
    /// CurrentWindowActive is left unchanged here, so the next Show call hides the tab recorded
    /// there, which is already hidden.
    /// </summary>
    public void HideTabs()
    {
        HideTabsLabels();
        SettingsTab.SetActive(false);
        StatsTab.SetActive(false);
    }

    public void ChangePlayerNameInLongRankings()
    {
        TopRankings.UpdateCurrentPlayerNameOnList();
        TopRankingsAlone.UpdateCurrentPlayerNameOnList();
        PlayerRankings.UpdateCurrentPlayerNameOnList();
    }

}

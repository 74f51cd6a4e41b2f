/*
 * Keeps the game's top bar in step with stored player data: money from Inventory, and nick, rank
 * and experience level from PlayerSkillsPrefs. Start fills the labels once; later calls such as
 * SetRankLabel, IncreaseAndAnimateLevelLabels and RefreshMoney update single labels, some with an
 * Enlarge animation. ShowInputWindow opens the profile window and hooks a one-shot handler that,
 * once a name is chosen, refreshes the name labels and rankings and switches to the stats tab.
 * SetRankLabel stores the rank it shows and compares it with the previously stored rank to pick
 * the arrow.
 */
using Assets.Scripts;
using Assets.STORE;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Klasa kontroluje top bar w grze.
/// </summary>
public class TopBarInfo : MonoBehaviour
{
    public PlayerProfileWindowController PlayerProfileWindowController;
    public ChooseNameWindowController ChooseNameWindowController;
    public MenuTabsController MenuTabsController;
    public GameObject ChangeNameInfo;
    public Text PlayerName;
    public GameObject AccountButton;
    public Text PlayerNameInRankingList;
    public Text PlayerMoney;
    public Text PlayerLevel;
    public Text PlayerLevelInStats;
    public Text PlayerRank;
    public Text TH_postfix;
    public bool ChangeWindowLock;
    /// <summary>
    /// The level the labels show, computed from experience in Start and afterwards only
    /// incremented.
    /// </summary>
    private int _playerLevel;
    private Vector2 _thStartPosition;

    public Image RankingArrow;
    public Sprite RankingUpArrow;
    public Sprite RankingDownArrow;

    private bool _canNameBeChandegd = true;
    /// <summary>
    /// Setting the property also shows or hides AccountButton, so the button's visibility matches
    /// the check in ShowInputWindow; writing the field directly skips that.
    /// </summary>
    public bool CanNameBeChandegd
    {
        get
        {
            return _canNameBeChandegd;
        }
        set
        {
            _canNameBeChandegd = value;
            AccountButton.SetActive(_canNameBeChandegd);
        }
    }

    //poczatek.
    void Start()
    {
        PlayerMoney.text = Inventory.Money + " $";
        PlayerName.text = PlayerSkillsPrefs.Nick;
        // An empty nick hides the level label; SetName shows it again once a name exists.
        if (PlayerName.text.Length == 0)
        {
            PlayerLevel.gameObject.SetActive(false);
        }
        // The postfix position is saved before SetRankLabel runs, because SetRankLabel places the
        // postfix relative to this start point.
        _thStartPosition = TH_postfix.rectTransform.position;
        // Passing the stored rank means neither arrow branch fires; the label is hidden right
        // after, so Start sets the text and postfix without showing a rank.
        SetRankLabel(PlayerSkillsPrefs.Rank);
        HideRankLabel();
        _playerLevel = LevelFunction.GetLevelFromExp(PlayerSkillsPrefs.ExperiencePoints);
        FillLevelLabel(_playerLevel);
    }

    /// <summary>
    /// Wypełnia informacje o poziomie gracza
    /// </summary>
    /// <param name="playerLevel"></param>
    public void FillLevelLabel(int playerLevel)
    {
        // Only the texts change; _playerLevel keeps its value, so a later
        // IncreaseAndAnimateLevelLabels counts on from the level computed in Start or the last
        // increment.
        PlayerLevel.text = playerLevel.ToString();
        PlayerLevelInStats.text = playerLevel.ToString();
    }

    /// <summary>
    /// Zwiększa poziom gracza i rozgrywa animację powiększenia napisów z poziomem.
    /// </summary>
    public void IncreaseAndAnimateLevelLabels()
    {
        _playerLevel++;
        PlayerLevel.text = _playerLevel.ToString();
        // Both level labels are expected to carry an Enlarge component, as GetComponent is used
        // without a null check.
        PlayerLevel.GetComponent<Enlarge>().StartEnlarge();
        PlayerLevelInStats.text = _playerLevel.ToString();
        PlayerLevelInStats.GetComponent<Enlarge>().StartEnlarge();
    }

    public void HideRankLabel()
    {
        PlayerRank.gameObject.SetActive(false);
    }

    public void SetRankLabel(int rank)
    {
        // Without a nick nothing changes, not even the stored rank.
        if (PlayerSkillsPrefs.Nick == string.Empty)
        {
            return;
        }

        // A smaller number is a better place, so it gets the up arrow; an equal rank leaves the
        // arrow as it was. The comparison must come before the stored rank is overwritten below.
        if (rank < PlayerSkillsPrefs.Rank)
        {
            RankingArrow.gameObject.SetActive(true);
            RankingArrow.sprite = RankingUpArrow;
        }
        else if (rank > PlayerSkillsPrefs.Rank)
        {
            RankingArrow.gameObject.SetActive(true);
            RankingArrow.sprite = RankingDownArrow;
        }

        PlayerSkillsPrefs.Rank = rank;
        PlayerRank.text = rank.ToString();
        PlayerRank.gameObject.SetActive(true);

        var lastTwoDigits = rank % 100;
        // Ranks ending in 11 to 13 use TH: 112 gives TH, 23 gives RD, 101 gives ST and 42 gives
        // ND.
        switch (lastTwoDigits >= 11 && lastTwoDigits <= 13 ? 0 : rank % 10)
        {
            case (1):
                TH_postfix.text = "ST";
                break;
            case (2):
                TH_postfix.text = "ND";
                break;
            case (3):
                TH_postfix.text = "RD";
                break;
            default:
                TH_postfix.text = "TH";
                break;
        }
        // The postfix shifts right by a tenth of a unit per digit, so rank 345 moves it 0.3 from
        // the saved start position.
        TH_postfix.rectTransform.position = _thStartPosition + new Vector2(rank.ToString().Length / 10.0f, 0);
    }

    public void SetName()
    {
        PlayerName.text = PlayerSkillsPrefs.Nick;
        PlayerNameInRankingList.text = PlayerSkillsPrefs.Nick;
        // The level label hidden in Start for an empty nick is shown once a name is set.
        PlayerLevel.gameObject.SetActive(true);
    }

    public void ShowInputWindow()
    {
        if (CanNameBeChandegd)
        {
            MenuTabsController.HideTabs();
            // The handler is removed before it is added and removes itself after the first name is
            // chosen, so it runs once per chosen name however often the window is opened.
            ChooseNameWindowController.OnNameChosen -= ChooseNameWindowController_OnNameChosen;
            ChooseNameWindowController.OnNameChosen += ChooseNameWindowController_OnNameChosen;
            PlayerProfileWindowController.ShowWindow();
        }
    }

    private void ChooseNameWindowController_OnNameChosen()
    {
        MenuTabsController.ChangePlayerNameInLongRankings();
        this.SetName();
        this.ShowStatsWindow();
        // Removing the handler after the updates leaves no subscription behind, so the next
        // ShowInputWindow attaches it afresh.
        this.ChooseNameWindowController.OnNameChosen -= ChooseNameWindowController_OnNameChosen;
    }

    public void ShowStatsWindow()
    {
        this.MenuTabsController.ShowStatsWindow();
    }

    public void RefreshMoney()
    {
        PlayerMoney.text = Inventory.Money + " $";
        // Money is reread from Inventory rather than passed in, so the label shows whatever the
        // inventory holds now.
        PlayerMoney.GetComponent<Enlarge>().StartEnlarge();
    }
}

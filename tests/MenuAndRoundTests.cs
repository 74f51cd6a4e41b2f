/*
 * Drives the menu scene and game rounds through Host text commands (load, kill, click, slide,
 * wait) and scene objects fetched by type, then checks UI state and saved prefs. xUnit builds the
 * class anew for each test, so every test gets its own Host. Prefs, Inventory.Money and Console
 * output are static and shared, which is why parallel runs are turned off. PlayRound frames kills
 * between a game level and the menu, where the round summary and the totals are read.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Player;
using Assets.STORE;
using Game;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The round and the menu, each run from the start with typed actions.
/// </summary>
public class MenuAndRoundTests
{
    /// <summary>
    /// Null where RankingTests passes its score server's URL, so these tests run with no server.
    /// </summary>
    private readonly Host _host = new Host(TextWriter.Null, null);

    /// <summary>
    /// Loads the forest level, runs each kill, then returns to Menu, where the round summary is
    /// built; with no arguments it plays a round without kills.
    /// </summary>
    private void PlayRound(params string[] kills)
    {
        _host.Do("load Game_Forest");
        foreach (var kill in kills)
        {
            _host.Do(kill);
        }
        _host.Do("load Menu");
    }

    [Fact]
    public void ControlLayoutSwapsAndIsSaved()
    {
        var settings = _host.Get<SettingsController>();
        Assert.True(PlayerSettingsPrefs.IsFirePlacementDefined() && PlayerSettingsPrefs.HasFireStandardPlacement);
        Assert.True(settings.FireNormal.activeSelf && settings.ZoomNormal.activeSelf && !settings.FireReversed.activeSelf);

        _host.Do("click SettingsController.SwithcFirePlacement");
        _host.Do("click SettingsController.SwitchMovingAimingPlacement");
        // After one click each, fire/zoom reads as non-standard and aiming/moving as standard,
        // with the matching normal or reversed objects shown.
        Assert.False(PlayerSettingsPrefs.HasFireStandardPlacement);
        Assert.True(PlayerSettingsPrefs.HasAimingMovingStandardPlacement);
        Assert.True(settings.FireReversed.activeSelf && settings.ZoomReversed.activeSelf && !settings.FireNormal.activeSelf && !settings.ZoomNormal.activeSelf);
        Assert.True(settings.AimingNormal.activeSelf && settings.MovingNormal.activeSelf && !settings.AimingReversed.activeSelf && !settings.MovingReversed.activeSelf);

        // The reload has to rebuild the view from the saved prefs, so the controller is fetched
        // again before checking.
        _host.Do("load Menu");
        settings = _host.Get<SettingsController>();
        Assert.True(settings.ReversedFireZoomPositionToggle.isOn && settings.FireReversed.activeSelf && settings.AimingNormal.activeSelf);
    }

    [Fact]
    public void GraphicsQualityCyclesFromMediumAndColoursTheLabel()
    {
        var settings = _host.Get<SettingsController>();
        Assert.Equal(("Medium", settings.Medium), (settings.GraphicsQualityText.text, settings.GraphicsQualityText.color));
        // Each click steps Medium to High, High to Low and Low back to Medium, saving the name and
        // recolouring the label.
        foreach (var (quality, colour) in new[] { ("High", settings.High), ("Low", settings.Low), ("Medium", settings.Medium) })
        {
            _host.Do("click SettingsController.ChangeGraphicsQuality");
            Assert.Equal((quality, quality, colour), (PlayerSettingsPrefs.GraphicsQuality, settings.GraphicsQualityText.text, settings.GraphicsQualityText.color));
        }

        // A saved name outside the cycle is reset to Medium on the next click.
        PlayerSettingsPrefs.GraphicsQuality = "Ultra";
        _host.Do("click SettingsController.ChangeGraphicsQuality");
        Assert.Equal("Medium", PlayerSettingsPrefs.GraphicsQuality);
    }

    [Fact]
    public void AimingSensitivityIsSavedAndUnsetReadsAsNineTenths()
    {
        Assert.Equal(0.9f, _host.Get<Slider>().value);
        // The moved value is saved, and after the reload the new slider reads it back.
        _host.Do("slide 0.4");
        _host.Do("load Menu");
        Assert.Equal(0.4f, PlayerSettingsPrefs.AimingSensitivity);
        Assert.Equal(0.4f, _host.Get<Slider>().value);
    }

    [Fact]
    public void StatsTabShowsTheRoundSummaryOnlyAfterAGameLevel()
    {
        var tabs = _host.Get<MenuTabsController>();
        Assert.False(tabs.RoundStats.activeSelf);
        Assert.True(tabs.RankingsWindow.activeSelf && tabs.BadgesListViewWindow.activeSelf && tabs.QuestsWindow.activeSelf);
        _host.Do("click MenuTabsController.ShowSettingsWindow");
        Assert.True(tabs.SettingsTab.activeSelf && !tabs.StatsTab.activeSelf);
        // The chosen tab's label is 22 points and the other 16; after a round the sizes swap
        // because the stats tab opens.
        Assert.Equal((22, 16), (tabs.SettingsText.fontSize, tabs.StatsText.fontSize));

        PlayRound();
        tabs = _host.Get<MenuTabsController>();
        Assert.True(tabs.StatsTab.activeSelf && tabs.RoundStats.activeSelf && !tabs.RankingsWindow.activeSelf && !tabs.QuestsWindow.activeSelf);
        Assert.Equal((22, 16), (tabs.StatsText.fontSize, tabs.SettingsText.fontSize));
        // Skip closes the summary and brings back rankings and badges; HideTabs then hides both
        // tabs and both labels.
        _host.Do("click MenuTabsController.SkipButtonClicked");
        Assert.True(!tabs.RoundStats.activeSelf && tabs.RankingsWindow.activeSelf && tabs.BadgesListViewWindow.activeSelf);
        _host.Do("click MenuTabsController.HideTabs");
        Assert.False(tabs.StatsTab.activeSelf || tabs.SettingsTab.activeSelf || tabs.StatsText.gameObject.activeSelf || tabs.SettingsText.gameObject.activeSelf);
    }

    [Fact]
    public void RoundSummaryShowsTheRoundAndCreditsItsMoney()
    {
        // Standard output is swapped for a writer during the round to catch the analytics line,
        // then put back before the assertions.
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        Inventory.Money = 5;
        PlayRound("kill Pistol head", "kill Axe", "kill Pistol");
        Console.SetOut(console);

        var summary = _host.Get<RoundStats>();
        var texts = new[] { summary.ZombieKilledText, summary.HeadShotsText, summary.MelleKillsText, summary.ZombieKilledExp, summary.HeadShotsExp, summary.MelleKillsExp, summary.ExpSum, summary.MoneyEarnedText };
        // Worked numbers: 3 kills give 24 xp (8 each), the headshot 2 xp and the axe kill 4 xp, 30
        // xp in all; the money earned here matches that sum, so 5 + 30 leaves 35.
        Assert.Equal(new[] { "3", "1", "1", "24 xp", "2 xp", "4 xp", "30 xp", "30 $" }, texts.Select(t => t.text));
        Assert.Equal(35, Inventory.Money);
        Assert.Contains("Analytics event \"Z killed in 1 round\": ZombieKilled = 3", printed.ToString());
        // RoundsPlayed grows only after a short wait in the menu, not when the summary appears.
        Assert.Equal(0, PlayerStatsPrefs.RoundsPlayed);
        _host.Do("wait 0.3");
        Assert.Equal(1, PlayerStatsPrefs.RoundsPlayed);
        var money = _host.Get<TopBarInfo>().PlayerMoney;
        Assert.Equal("35 $", money.text);
        // The money label swells past its resting 14 points when credited and is back at 14 a
        // second later.
        Assert.True(money.fontSize > 14);
        _host.Do("wait 1");
        Assert.Equal(14, money.fontSize);
    }

    [Fact]
    public void RoundExperienceFillsTheLevelBarAndALevelGivesThreeSkillPoints()
    {
        // Starting at 40 xp, one pistol kill worth 8 lifts the total to 48, which reaches level 1
        // and grants 3 skill points; at 48 xp the next-level bar is 39 units wide.
        PlayerSkillsPrefs.ExperiencePoints = 40;
        PlayRound("kill Pistol");
        _host.Do("wait 1");
        var skills = _host.Get<PlayerSkillsView>();
        var topBar = _host.Get<TopBarInfo>();
        Assert.Equal(48, PlayerSkillsPrefs.ExperiencePoints);
        Assert.Equal((3, "3 p"), (PlayerSkillsPrefs.SkillPoints, skills.SkillPointsText.text));
        Assert.Equal(("1", "1"), (topBar.PlayerLevel.text, topBar.PlayerLevelInStats.text));
        Assert.Equal(39, skills.NextLevelProgressBar.rectTransform.sizeDelta.x);

        // From 38 xp the same kill lands on 46, crossing into level 1 again, so 3 more points make
        // 6, and at 46 xp the bar has zero width.
        PlayerSkillsPrefs.ExperiencePoints = 38;
        PlayRound("kill Pistol");
        _host.Do("wait 1");
        skills = _host.Get<PlayerSkillsView>();
        topBar = _host.Get<TopBarInfo>();
        Assert.Equal((6, "1", 0f), (PlayerSkillsPrefs.SkillPoints, topBar.PlayerLevel.text, skills.NextLevelProgressBar.rectTransform.sizeDelta.x));
    }

    [Fact]
    public void SkillPointRaisesASkillByFourWhilePointsAndRoomLast()
    {
        // Two points; accuracy sits 4 below 100 and moving speed is already at 100, so only its
        // button starts hidden.
        PlayerSkillsPrefs.SkillPoints = 2;
        PlayerSkillsPrefs.ShootAccuracy = 96;
        PlayerSkillsPrefs.MovingSpeed = 100;
        _host.Do("load Menu");
        var skills = _host.Get<PlayerSkillsView>();
        Assert.True(skills.IncreaseShootAccuracyButton.activeSelf && !skills.IncreaseMovingSpeedButton.activeSelf);

        _host.Do("click PlayerSkillsView.IncreaseShootAcuracty");
        // The accuracy click spends a point and reaches 100; the moving speed click at 100 changes
        // nothing and spends nothing.
        _host.Do("click PlayerSkillsView.IncreaseMovingSpeed");
        Assert.Equal((100, 100, 1), (PlayerSkillsPrefs.ShootAccuracy, PlayerSkillsPrefs.MovingSpeed, PlayerSkillsPrefs.SkillPoints));
        Assert.False(skills.IncreaseShootAccuracyButton.activeSelf);
        Assert.True(skills.IncreaseAttackResistanceButton.activeSelf);

        // The last point lifts attack resistance from 0 to 4, and with no points left its button
        // hides.
        _host.Do("click PlayerSkillsView.IncreaseAttackResistance");
        Assert.Equal((4, 0, "0 p"), (PlayerSkillsPrefs.AttackResistance, PlayerSkillsPrefs.SkillPoints, skills.SkillPointsText.text));
        Assert.False(skills.IncreaseAttackResistanceButton.activeSelf);
    }

    [Fact]
    public void LifetimeStatsAreShownAndTakeEachRound()
    {
        PlayerStatsPrefs.ZombiesKilled = 10;
        PlayerStatsPrefs.HeadshotsScored = 4;
        PlayerStatsPrefs.MelleKills = 2;
        PlayerStatsPrefs.RoundsPlayed = 3;
        _host.Do("load Menu");
        Assert.Equal("10", _host.Get<PlayerStatsView>().ZombieKilled.text);

        // The katana kill adds a melee kill and the pistol headshot a headshot, so the totals go
        // to 12, 5 and 3, and after the wait to 4 rounds.
        PlayRound("kill Katana", "kill Pistol head");
        _host.Do("wait 0.3");
        var stats = _host.Get<PlayerStatsView>();
        Assert.Equal(new[] { "12", "5", "3", "4" }, new[] { stats.ZombieKilled, stats.HeadShot, stats.MelleKills, stats.RoundPlayed }.Select(t => t.text));
        Assert.Equal((12, 5, 3, 4), (PlayerStatsPrefs.ZombiesKilled, PlayerStatsPrefs.HeadshotsScored, PlayerStatsPrefs.MelleKills, PlayerStatsPrefs.RoundsPlayed));
    }

    [Fact]
    public void KillsAreCountedByWeaponAndTheFifthMakesZombiesStronger()
    {
        PlayerSkillsPrefs.AttackResistance = 20;
        _host.Do("load Game_City");
        foreach (var kill in new[] { "kill Pistol head", "kill Axe head", "kill Katana", "kill Pistol" })
        {
            _host.Do(kill);
        }
        var player = _host.Get<FPSPlayer>();
        var message = _host.Get<MessageWindow>().MessageText;
        // Of the four kills, axe and katana count as melee and only the pistol head kill as a
        // headshot, so an axe head kill is not one.
        Assert.Equal((4, 2, 1), (PlayerStatsPrefs.ZombiesKilledInRound, PlayerStatsPrefs.MelleKillsInRound, PlayerStatsPrefs.HeadshotsScoredInRound));
        Assert.Equal((170f, false), (player.hitPoints, message.gameObject.activeSelf));

        // The fifth kill shows the warning and sets both maximum and current hit points to 70,
        // replacing the 170 from the skill.
        _host.Do("kill Pistol");
        Assert.Equal(("ZOMBIES ARE GETTING STRONGER!", true), (message.text, message.gameObject.activeSelf));
        Assert.Equal((70f, 70f), (player.maximumHitPoints, player.hitPoints));
        _host.Do("wait 4");
        Assert.False(message.gameObject.activeSelf);
    }

    [Fact]
    public void SkillsApplyInARoundAndThePistolIsStrongOnlyInTheForestUpToTheFifthKill()
    {
        PlayerSkillsPrefs.AttackResistance = 20;
        PlayerSkillsPrefs.MovingSpeed = 40;
        _host.Do("load Game_Forest");
        var player = _host.Get<FPSPlayer>();
        var pistol = _host.Get<WeaponBehavior>();
        Assert.Equal((170f, 170f), (player.maximumHitPoints, player.hitPoints));
        Assert.Equal((1.9f, 1.9f), (_host.Get<EasyJoystick>().speed.x, _host.Get<EasyJoystick>().speed.y));
        // Damage is checked before each kill: 200 through the first five kills, 30 after the
        // sixth.
        for (var kill = 1; kill <= 6; kill++)
        {
            Assert.Equal(200, pistol.damage);
            _host.Do("kill Pistol");
            _host.Do("wait 0.02");
        }
        Assert.Equal(30, pistol.damage);

        _host.Do("wait 60");
        Assert.Equal("MORE ZOMIES ARE COMMING FOR YOU!", _host.Get<MessageWindow>().MessageText.text);
        _host.Do("load Game_City");
        // In the city the pistol starts at 30, so the 200 belongs to the forest only.
        Assert.Equal(30, _host.Get<WeaponBehavior>().damage);
    }

    [Fact]
    public void RoundScoreCountsUpAndItsLabelSwellsThenShrinksBack()
    {
        _host.Do("load Game_Forest");
        var points = _host.Get<CurrentRoundScoreView>().PointsText;
        var restingSize = points.fontSize;
        _host.Do("kill Pistol");
        _host.Do("kill Axe");
        Assert.Equal("2", points.text);
        // Two kills score 2; the label is enlarged right after them and shrinks back within a
        // second.
        Assert.True(points.fontSize > restingSize);
        _host.Do("wait 1");
        Assert.Equal(restingSize, points.fontSize);
    }

    [Fact]
    public void TopBarShowsMoneyNickLevelAndTheRankWithItsSuffixAndArrow()
    {
        Inventory.Money = 70;
        PlayerSkillsPrefs.Nick = "Ann";
        PlayerSkillsPrefs.ExperiencePoints = 1000;
        PlayerSkillsPrefs.Rank = 5;
        _host.Do("load Menu");
        var topBar = _host.Get<TopBarInfo>();
        Assert.Equal(("70 $", "Ann", "5"), (topBar.PlayerMoney.text, topBar.PlayerName.text, topBar.PlayerLevel.text));
        Assert.False(topBar.PlayerRank.gameObject.activeSelf);

        var up = topBar.RankingUpArrow;
        var down = topBar.RankingDownArrow;
        // Suffixes follow English ordinals: 1 ST, 2 ND, 3 RD, 21 ST, and 11 to 13 and 112 TH. The
        // arrow points up when the new rank is smaller than the stored one (5 to 2, 3 to 1) and
        // down when it is larger (2 to 3, 11 to 12).
        foreach (var (rank, suffix, arrow) in new[] { (2, "ND", up), (3, "RD", down), (1, "ST", up), (11, "TH", down), (12, "TH", down), (13, "TH", down), (21, "ST", down), (112, "TH", down) })
        {
            topBar.SetRankLabel(rank);
            Assert.Equal((rank.ToString(), suffix, arrow), (topBar.PlayerRank.text, topBar.TH_postfix.text, topBar.RankingArrow.sprite));
        }
        // SetRankLabel stores each rank, which is why every row compares against the one before
        // it.
        Assert.Equal(112, PlayerSkillsPrefs.Rank);
    }
}

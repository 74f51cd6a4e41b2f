/*
 * Exercises score saving and the three ranking lists against a ScoreServer on a loopback port,
 * with Host given the server's URL. Each test builds its own server and Host, and Dispose stops
 * the server afterwards. SaveScore sets the nick, submits a score, then waits four seconds of game
 * time before the lists are read.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Assets.Scripts;
using Xunit;

/// <summary>
/// Saved scores and the ranking lists, with the score server stand-in on a free loopback port.
/// </summary>
public class RankingTests : IDisposable
{
    /// <summary>
    /// Field initializers run before the constructor body, so the server and its Url exist when
    /// Host is built.
    /// </summary>
    private readonly ScoreServer _server = new ScoreServer(FreePort());
    private readonly Host _host;

    public RankingTests()
    {
        _host = new Host(TextWriter.Null, _server.Url);
    }

    public void Dispose()
    {
        _server.Dispose();
    }

    /// <summary>
    /// Port 0 lets the system pick a free port; the listener is stopped so the server can bind it.
    /// </summary>
    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private void SaveScore(string nick, int score)
    {
        PlayerSkillsPrefs.Nick = nick;
        _host.Do("score " + score);
        _host.Do("wait 4");
    }

    private string[][] RankingLists()
    {
        var tabs = _host.Get<MenuTabsController>();
        // Row texts of the three lists, which the tests expect to match one another.
        return new[] { tabs.TopRankings, tabs.TopRankingsAlone, tabs.PlayerRankings }.Select(list => list.Rows.Select(row => row.text).ToArray()).ToArray();
    }

    [Fact]
    public void ChosenNickShowsInTheTopBarAndTheRankingListsAndAnEmptyOneIsRefused()
    {
        SaveScore("Ann", 100);
        _host.Do("click TopBarInfo.ShowInputWindow");
        var tabs = _host.Get<MenuTabsController>();
        var profileWindow = _host.Get<PlayerProfileWindowController>().gameObject;
        Assert.True(profileWindow.activeSelf && !tabs.StatsTab.activeSelf && !tabs.StatsText.gameObject.activeSelf);

        // An empty name is refused: the nick stays Ann and the profile window stays open.
        _host.Do("type");
        _host.Do("click ChooseNameWindowController.ConfirmName");
        Assert.Equal(("Ann", true), (PlayerSkillsPrefs.Nick, profileWindow.activeSelf));

        _host.Do("type Bob");
        _host.Do("click ChooseNameWindowController.ConfirmName");
        var topBar = _host.Get<TopBarInfo>();
        Assert.Equal(("Bob", false, "Bob", "Bob"), (PlayerSkillsPrefs.Nick, profileWindow.activeSelf, topBar.PlayerName.text, topBar.PlayerNameInRankingList.text));
        // The earlier score saved as Ann now heads every list under Bob.
        Assert.All(RankingLists(), rows => Assert.Equal("1. Bob 100", rows[0]));
        Assert.True(tabs.StatsTab.activeSelf);
    }

    [Fact]
    public void SavedScoreBringsTheRankingAroundItToTheListsAndTheRankLabel()
    {
        foreach (var (nick, score) in new[] { ("Ann", 50), ("Bob", 90), ("Cid", 70), ("Dan", 20), ("Eve", 60), ("Fay", 30) })
        {
            SaveScore(nick, score);
        }
        PlayerSkillsPrefs.Rank = 3;
        SaveScore("Gus", 40);
        var topBar = _host.Get<TopBarInfo>();
        Assert.All(RankingLists(), rows => Assert.Equal(new[] { "1. Bob 90", "2. Cid 70", "3. Eve 60", "4. Ann 50", "5. Gus 40", "6. Fay 30" }, rows));
        // Gus's 40 places fifth of seven, shown as 5 TH with a down arrow because the stored rank
        // was 3.
        Assert.Equal(("5", "TH", topBar.RankingDownArrow), (topBar.PlayerRank.text, topBar.TH_postfix.text, topBar.RankingArrow.sprite));

        SaveScore("Hal", 80);
        // Hal in second place fills only three rows and leaves the rest empty, and the arrow turns
        // up from 5 to 2.
        Assert.All(RankingLists(), rows => Assert.Equal(new[] { "1. Bob 90", "2. Hal 80", "3. Cid 70", "", "", "" }, rows));
        Assert.Equal(("2", "ND", topBar.RankingUpArrow), (topBar.PlayerRank.text, topBar.TH_postfix.text, topBar.RankingArrow.sprite));

        // A quote and a backslash in the nick come back unchanged.
        SaveScore("Ida \"Q\\", 95);
        Assert.All(RankingLists(), rows => Assert.Equal("1. Ida \"Q\\ 95", rows[0]));
    }
}

/*
 * Sends a player's score as a JSON POST to DailyScoresApiUrl in a coroutine and turns the server's
 * reply into a ranked list for listeners. SaveSimpleScore starts SaveAndDowload, which builds the
 * body with BuildJsonBody, sends it through BuildWWWRequest, then parses the reply with
 * JsonToScoreInfo and GetScoreRecordFromJson. BuildScoreList merges the up to six returned records
 * into one list, and OnScoreSaved receives it with the position of the player's own record.
 * Callers get results only through that event.
 */
using Assets.Scripts;
using JetBrains.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Database : MonoBehaviour
{
    public string DailyScoresApiUrl;

    public string LevelScoresApiUrl;

    public string GameName = "UNDEFINED";

    /// <summary>
    /// Raised at the end of SaveAndDowload with the merged list and the index of the just-saved
    /// record; if no handler is attached the result is dropped.
    /// </summary>
    public event ScoreSavedDelegate OnScoreSaved;

    /// <summary>
    /// Returns null at once; the coroutine runs on this MonoBehaviour, so it stops if the object is
    /// destroyed or deactivated before the reply arrives.
    /// </summary>
    public ScoresInfo SaveSimpleScore(ScoreRecord record)
    {
        StartCoroutine(SaveAndDowload(record));
        return null;
    }

    [NotNull]
    private string BuildJsonBody(ScoreRecord record)
    {
        var jsonStringBuilder = new StringBuilder();
        jsonStringBuilder.Append("{\"Nick\":\"");
        // Nick and GameName are escaped as JSON strings, so a quote or backslash in them stays text.
        jsonStringBuilder.Append(HttpUtility.JavaScriptStringEncode(record.Nick));
        jsonStringBuilder.Append("\",\"Score\":");
        // Score is written as a bare number, so Nick Ann, Score 120 and the default GameName give
        // {"Nick":"Ann","Score":120,"GameName":"UNDEFINED"}.
        jsonStringBuilder.Append(record.Score);
        jsonStringBuilder.Append(",\"GameName\":\"");
        jsonStringBuilder.Append(HttpUtility.JavaScriptStringEncode(GameName));
        jsonStringBuilder.Append("\"}");

        return jsonStringBuilder.ToString();
    }

    private WWW BuildWWWRequest(string jsonInput)
    {
        var postHeaders = new Dictionary<string, string>();
        postHeaders.Add("Content-Type", "application/json");

        var body = Encoding.UTF8.GetBytes(jsonInput);
        return new WWW(DailyScoresApiUrl, body, postHeaders);
    }

    private IEnumerator SaveAndDowload(ScoreRecord record)
    {
        var input = BuildJsonBody(record);
        var www = BuildWWWRequest(input);

        // Yielding the WWW object suspends the coroutine until the request finishes; the reply is
        // then read only after a further fixed three-second wait.
        yield return www;

        yield return new WaitForSeconds(3f);

        var jsonString = www.text;
        // The text is copied out before Dispose, since the WWW object cannot be used once
        // disposed.
        www.Dispose();

        var scoreInfo = JsonToScoreInfo(jsonString);
        var scoreList = BuildScoreList(scoreInfo);
        // Records are matched by Id rather than by reference, because BuildScoreList may have kept
        // another instance with the same Id.
        var currentRecordIndex = scoreList.FindIndex(x => x.Id == scoreInfo.CurrentRecord.Id);

        if (OnScoreSaved != null)
        {
            OnScoreSaved(scoreList, currentRecordIndex);
        }
    }

    private ScoresInfo JsonToScoreInfo(string json)
    {
        ScoresInfo scoreInfo = new ScoresInfo();

        var jo = new JSONObject(json);
        scoreInfo.FirstRecord = GetScoreRecordFromJson(jo.GetField("FirstRecord"));
        scoreInfo.SecondRecord = GetScoreRecordFromJson(jo.GetField("SecondRecord"));
        scoreInfo.ThirdRecord = GetScoreRecordFromJson(jo.GetField("ThirdRecord"));
        scoreInfo.BeforeRecord = GetScoreRecordFromJson(jo.GetField("BeforeRecord"));
        scoreInfo.CurrentRecord = GetScoreRecordFromJson(jo.GetField("CurrentRecord"));
        scoreInfo.AfterRecord = GetScoreRecordFromJson(jo.GetField("AfterRecord"));

        return scoreInfo;
    }

    /// <summary>
    /// Adds the non-null records, keeps only the first record seen for each Id, and sorts by
    /// Ranking. Because CurrentRecord is added last, when it shares an Id with another record the
    /// other instance is kept: First (Id 7, Ranking 1) and Current (Id 7, Ranking 1) give a
    /// one-item list holding the FirstRecord instance.
    /// </summary>
    public List<ScoreRecord> BuildScoreList(ScoresInfo scoreInfo)
    {
        var scoreList = new List<ScoreRecord>();

        if (scoreInfo.FirstRecord != null)
        {
            scoreList.Add(scoreInfo.FirstRecord);
        }
        if (scoreInfo.SecondRecord != null)
        {
            scoreList.Add(scoreInfo.SecondRecord);
        }
        if (scoreInfo.ThirdRecord != null)
        {
            scoreList.Add(scoreInfo.ThirdRecord);
        }
        if (scoreInfo.BeforeRecord != null)
        {
            scoreList.Add(scoreInfo.BeforeRecord);
        }
        if (scoreInfo.AfterRecord != null)
        {
            scoreList.Add(scoreInfo.AfterRecord);
        }
        if (scoreInfo.CurrentRecord != null)
        {
            scoreList.Add(scoreInfo.CurrentRecord);
        }

        var grouppedNoDuplicates = scoreList.GroupBy(record => record.Id).Select(grp => grp.First());
        // OrderBy is stable, so records with equal Ranking keep the order they were added in.
        var sortedByRanking = grouppedNoDuplicates.OrderBy(record => record.Ranking);
        return sortedByRanking.ToList();
    }

    /// <summary>
    /// Converts JsonObject to ScoreRecord or returns null if value is null.
    /// </summary>
    /// <param name="jsonObject"></param>
    /// <returns></returns>
    private ScoreRecord GetScoreRecordFromJson(JSONObject jsonObject)
    {
        // A record is built only when the object has exactly five fields; any other count yields
        // null, so BuildScoreList leaves that slot out. Date is parsed with the current culture's
        // rules.
        if (jsonObject != null && jsonObject.Count == 5)
        {
            return new ScoreRecord
            {
                Score = (int)jsonObject["Score"].n,
                Nick = jsonObject["Nick"].str,
                Ranking = (int)jsonObject["Ranking"].n,
                Date = DateTime.Parse(jsonObject["Date"].str),
                Id = (int)jsonObject["Id"].n,
            };
        }

        return null;
    }

    public delegate void ScoreSavedDelegate(List<ScoreRecord> recordsList, int currentRecordIndex);
}

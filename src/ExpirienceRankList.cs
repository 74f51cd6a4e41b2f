using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ranking list: shows the ranking its Database hands on after a score is saved, a record a row, keeps
/// which row is the player's current record and hands its place to the top bar's rank label.
/// </summary>
public class ExpirienceRankList : MonoBehaviour
{
    public Database Database;
    public TopBarInfo TopBarInfo;
    public Text[] Rows;

    private List<ScoreRecord> _records;
    private int _currentRecordIndex = -1;

    void Start()
    {
        Database.OnScoreSaved += Database_OnScoreSaved;
    }

    private void Database_OnScoreSaved(List<ScoreRecord> recordsList, int currentRecordIndex)
    {
        _records = recordsList;
        _currentRecordIndex = currentRecordIndex;
        for (int i = 0; i < Rows.Length; i++)
        {
            Rows[i].text = i < _records.Count ? RowText(_records[i]) : string.Empty;
        }
        TopBarInfo.SetRankLabel(_records[_currentRecordIndex].Ranking);
    }

    /// <summary>
    /// Before any score is saved there is no current row to rename.
    /// </summary>
    public void UpdateCurrentPlayerNameOnList()
    {
        if (_currentRecordIndex >= 0)
        {
            _records[_currentRecordIndex].Nick = PlayerSkillsPrefs.Nick;
            Rows[_currentRecordIndex].text = RowText(_records[_currentRecordIndex]);
        }
    }

    private static string RowText(ScoreRecord record)
    {
        return record.Ranking + ". " + record.Nick + " " + record.Score;
    }
}

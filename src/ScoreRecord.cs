using System;

/// <summary>
/// One saved score on the score server, with its place in the ranking.
/// </summary>
public class ScoreRecord
{
    public int Id;
    public string Nick;
    public int Score;
    public int Ranking;
    public DateTime Date;
}

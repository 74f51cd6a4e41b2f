/// <summary>
/// The score server's answer to a saved score: the top three and the records before, at and after the
/// saved one; a slot with no record is null.
/// </summary>
public class ScoresInfo
{
    public ScoreRecord FirstRecord;
    public ScoreRecord SecondRecord;
    public ScoreRecord ThirdRecord;
    public ScoreRecord BeforeRecord;
    public ScoreRecord CurrentRecord;
    public ScoreRecord AfterRecord;
}

/// <summary>
/// Row of table Level. LevelId is the stage (id / 21 + 1), LevelIndex the number shown, BossFlag a
/// BossFlag value, Finish the stars kept in the database (0: not cleared).
/// </summary>
public class DB_Level
{
    public int Id { get; set; }
    public int LevelId { get; set; }
    public int LevelIndex { get; set; }
    public int BossFlag { get; set; }
    public int RewardMoney { get; set; }
    public int Finish { get; set; }
}

/// <summary>
/// Level.BossFlag values: no boss, the first or the second boss.
/// </summary>
public enum BossFlag
{
    Normal = 0,
    Boss1 = 1,
    Boss2 = 2,
}

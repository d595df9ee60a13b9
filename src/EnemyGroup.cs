/// <summary>
/// One pair of a wave's RefreshRule: ship id and its percentage of the wave.
/// </summary>
public class EnemyGroup
{
    public int EnemyId { get; set; }
    public int EnemyOdd { get; set; }
}

/// <summary>
/// Row of table DayRefresh: one enemy wave of level Day, RefreshTime seconds after the previous one.
/// RefreshRule is "id,percent,id,percent" of the RefreshCount ships.
/// </summary>
public class DB_DayRefresh
{
    public int Id { get; set; }
    public int Day { get; set; }
    public float RefreshTime { get; set; }
    public int RefreshCount { get; set; }
    public string RefreshRule { get; set; }
    public float HealthAddition { get; set; }
    public float AttackAddition { get; set; }
    public int PaoNum { get; set; }
    public float PaoSpeed { get; set; }
    public float Reload { get; set; }
    public int PlaneNum { get; set; }
}

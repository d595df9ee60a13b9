/// <summary>
/// Row of table ShipItemLevel: a player ship's values at upgrade level ItemLevel (1-5) and the price
/// of reaching that level for each item. Reload is in seconds.
/// </summary>
public class DB_ShipItemLevel
{
    public int ShipId { get; set; }
    public int ItemLevel { get; set; }
    public int Armor { get; set; }
    public int Speed { get; set; }
    public int Damage { get; set; }
    public float Reload { get; set; }
    public int ArmorPrice { get; set; }
    public int SpeedPrice { get; set; }
    public int DamagePrice { get; set; }
    public int ReloadPrice { get; set; }
}

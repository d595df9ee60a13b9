/// <summary>
/// Row of table Ship: base stats, the player's missile, torpedo, shield and plane counts, the model
/// path and the current upgrade level (1-5) of each item.
/// </summary>
public class DB_Ship
{
    public int ShipId { get; set; }
    public string ShipName { get; set; }
    public int Price { get; set; }
    public int Armor { get; set; }
    public int Speed { get; set; }
    public int Damage { get; set; }
    public int Missile { get; set; }
    public int Torpedo { get; set; }
    public int Shield { get; set; }
    public int Plane { get; set; }
    public string GameAssetPath { get; set; }
    public int ArmorLevel { get; set; }
    public int SpeedLevel { get; set; }
    public int DamageLevel { get; set; }
    public int ReloadLevel { get; set; }
}

/// <summary>
/// 野外刷怪点存档: WildEnemyPoint.ID and whether its monster lives.
/// </summary>
public class ProgressWildSpawnPoint
{
    public int ID { get; set; }
    public bool Alive { get; set; }
}

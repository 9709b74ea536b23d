/// <summary>
/// The zones; GameMasterObject indexes objsToSpawn and playZones by these values.
/// </summary>
public enum pos
{
    B1_Exit1,
    B1_Exit2,
    B1_Exit3,
    BossEnter,
    BossEnd,
    BossExit,
    B2_Exit
}

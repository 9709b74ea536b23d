/// <summary>
/// The heroes; the hero panel's buttons pass these values to SelectHeroType as integers.
/// </summary>
public enum PlayerClass
{
    None,
    Dasher,
    Shielder,
    Gunner
}

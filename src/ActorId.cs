/// <summary>
/// Numeric identifiers for the player, named characters, scene objects, and the exit and credits
/// entries.
/// </summary>
public enum ActorId
{
    None = 0,
    Player = 1,
    MaevaOHara = 3,
    Carter = 4,
    Kathleen = 5,
    Collin = 6,
    MaevaOBrian = 7,
    Shannon = 8,
    Paul = 9,
    Object = 100,
    Casket = 101,
    Object2 = 102,
    Object3 = 103,
    Exit = 1000,
    Credits = 1001,
}

/// <summary>
/// The side a character fights on. Team2 is 0, the player's side (the player, his dog, allied
/// soldiers, hostages), which is why many scripts test team != 0 for an enemy. Team1 is the enemy
/// side.
/// </summary>
public enum Team
{
    Team2 = 0,
    Team1 = 1
}

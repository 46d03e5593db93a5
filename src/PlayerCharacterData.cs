/// <summary>
/// Marks a character as one of the player's; it holds nothing more in this build.
/// </summary>
public class PlayerCharacterData
{
}

// Stand-in for the host game: only the members this plug-in uses; not the real game.
/// <summary>
/// Controller input per player. The host sets each player's input for the coming tick with
/// <see cref="SetPlayerInput"/>; the game reads it with <see cref="PlayerInput"/>.
/// </summary>
public static partial class RWInput
{
    static Player.InputPackage[] inputs = new Player.InputPackage[4];

    public static void SetPlayerInput(int playerNumber, Player.InputPackage input)
    {
        if (playerNumber >= inputs.Length)
        {
            System.Array.Resize(ref inputs, playerNumber + 1);
        }
        inputs[playerNumber] = input;
    }

    /// <summary>This tick's input of a player (no buttons held when none was set).</summary>
    public static Player.InputPackage PlayerInput(int playerNumber)
    {
        return playerNumber >= 0 && playerNumber < inputs.Length ? inputs[playerNumber] : default(Player.InputPackage);
    }
}

/*
 * Declares an empty sealed class that has no members or behavior.
 */
namespace u_player.Units
{
    public sealed class u_player
    {
    }
}

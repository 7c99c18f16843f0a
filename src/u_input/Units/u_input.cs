/*
 * Empty sealed class; c_Input's static constructor forces its type to initialize.
 */
namespace u_input.Units
{
    public sealed class u_input
    {
    }
}

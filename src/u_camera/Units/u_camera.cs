/*
 * Empty sealed class; c_camera's static constructor forces its type to initialize.
 */
namespace u_camera.Units
{
    public sealed class u_camera
    {
    }
}

/*
 * An empty public class, Distribs, in the vortex10lib namespace.
 */
namespace vortex10lib
{
    public class Distribs
    {
    }
}

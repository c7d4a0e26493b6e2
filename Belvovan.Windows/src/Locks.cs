/*
 * Holds one shared static object for callers to lock on.
 */
namespace Belvovan.Windows
{
    public static class Locks
    {
        public static object LoadComponentLock = new object();
    }
}

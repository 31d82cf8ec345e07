/*
 * Holds FirstRun, set when no stored license could be loaded.
 */
namespace MultiTimerZ.Utils
{
    static class Globals
    {
        internal static bool FirstRun;
    }
}

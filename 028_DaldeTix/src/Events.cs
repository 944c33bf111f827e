/*
 * Static hooks assigned by the host; callers null-check them, so an unassigned hook does nothing.
 */
namespace DaldeTix
{
    public class Events
    {
        public delegate void LogErrorMethod(object obj);
        public delegate void DisableHelpMethod(bool flag); 

        public static Events.LogErrorMethod LogError;
        public static Events.DisableHelpMethod DisableHelp;
    }
}

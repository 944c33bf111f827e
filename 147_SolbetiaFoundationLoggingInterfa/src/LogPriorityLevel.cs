namespace Solbetia.Foundation.Logging.Interfaces
{
    /// <summary>
    /// High-level direction of the system concerning the order in which jobs (units of work) should be performed.
    /// </summary>
    public enum LogPriorityLevel
    {
        /// <summary>
        /// Specifies that a thread has the lowest scheduling priority on a system.
        /// </summary>
        Lowest = -2,
        /// <summary>
        /// Specifies that a thread has to be scheduled with a priority less than Normal but greater than Lowest.
        /// </summary>
        BelowNormal = -1,
        /// <summary>
        /// Specifies thread has the normal scheduling priority on a system. The Normal property is the default value.
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Specifies that a thread has to be scheduled with a priority greater than Normal but less than Highest.
        /// </summary>
        AboveNormal = 1,
        /// <summary>
        /// Specifies that a thread has the highest scheduling priority on a system.
        /// </summary>
        Highest = 2
    }
}

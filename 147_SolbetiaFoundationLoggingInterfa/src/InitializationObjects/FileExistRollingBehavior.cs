namespace Solbetia.Foundation.Logging.Interfaces.InitializationObjects
{
    /// <summary>
    /// Defines possible beHaviors in case a file with the same name aready exists
    /// </summary>
    public enum FileExistRollingBehavior
    {
        /// <summary>
        /// Overwrites an existing file.
        /// </summary>
        Overwrite,
        /// <summary>
        /// Increments a numeric suffix to the filename.
        /// </summary>
        Increment
    }
}

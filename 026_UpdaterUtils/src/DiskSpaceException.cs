using System;

namespace UpdaterUtils
{
    /// <summary>
    /// Thrown when a file operation fails because the disk is full.
    /// </summary>
    public class DiskSpaceException : Exception
    {
        public DiskSpaceException(string message) : base(message)
        {
        }
    }
}

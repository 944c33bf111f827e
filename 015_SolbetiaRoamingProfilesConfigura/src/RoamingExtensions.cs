using System.IO;

namespace Solbetia.RoamingProfilesConfigurator
{
    /// <summary>
    /// File helpers on path strings used by the roaming model.
    /// </summary>
    internal static class RoamingExtensions
    {
        /// <summary>
        /// Deletes the file the path names, if there is one; a null or empty path does nothing.
        /// </summary>
        internal static void DeleteFile(this string filePath)
        {
            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                File.Delete(filePath);
        }
    }
}

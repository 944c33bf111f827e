using System.Linq;

namespace JalreTix.Analytics.DataSender.interfaces
{
    /// <summary>
    /// Helper that a data sender uses for configuration, decryption, connectivity and file cleanup.
    /// </summary>
    public interface IDataSenderHelper
    {
        string ApplicationName { get; }

        /// <summary>
        /// indicator of application Id
        /// </summary>
        string ApplicationVersionId { get; }

        /// <summary>
        /// read keyName from configuration file
        /// </summary>
        /// <param name="keyName"></param>
        string GetValueFromAppConfig(string keyName);

        /// <summary>
        /// descript encripted text
        /// </summary>
        /// <param name="decodeData"></param>
        string Decrypt(string decodeData);

        bool AvailableInternetConnection { get; }

        /// <summary>
        /// forceDelete defaults to true when callers omit it.
        /// </summary>
        void DeleteFile(string filepath, bool forceDelete = true);
    }
}

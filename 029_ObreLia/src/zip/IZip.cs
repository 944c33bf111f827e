namespace ObreLia.zip
{
    /// <summary>
    /// Interface for zip files 
    /// </summary>
    public interface IZip
    {
        /// <summary>
        /// Zip files
        /// </summary>
        bool Zip(string[] files, string logFilesDirectory, string zipFilesName);
    }
}

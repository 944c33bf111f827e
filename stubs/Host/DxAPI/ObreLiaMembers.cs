// Stands in for the host's DxAPI members the technical-support sender (029) calls: the open project's
// auto-discovery data file (kept beside the project file, with the project's name and the .ndr
// extension of the discovery database) and the host's decryption of the passwords in its settings
// files (here the suite's own pass-phrase cipher, ZenraFen.AESHelper). Compiled into DxAPI.
using System.IO;

namespace DxAPI
{
    public partial class Project
    {
        public string AutoDiscFilePath => string.IsNullOrEmpty(SourceFilePath) ? "" : Path.ChangeExtension(SourceFilePath, ".ndr");
    }

    public partial class Application
    {
        public static string Decrypt(string encrypted)
        {
            return ZenraFen.AESHelper.Instance.AesDecrypt(encrypted);
        }
    }
}

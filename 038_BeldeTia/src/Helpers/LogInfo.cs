/*
 * Plain data holder for one log entry: an operation name, a direction, the text, the ForAync flag
 * and a file extension. It has no behavior of its own.
 */
using BeldeTia.Contract;

using System.Security.Cryptography.X509Certificates;
using System.IO.Compression;
using System.Web.Script.Serialization;
using System.Net.Http;

using OAGI4 = BeldeTia.OAGI4;
using B2CCUSTOM = BeldeTia.B2BConfigCustom;

namespace BeldeTia.Helpers
{
    public class LogInfo
    {
        public string Operation { get; set; }
        public string Direction { get; set; }
        public string Text { get; set; }
        public bool ForAync { get; set; }
        public string FileExtension { get; set; }
    }
}

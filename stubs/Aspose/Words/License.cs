// Stand-in for Aspose.Words.License: the stand-in can verify no licence, so it accepts none.
using System;
using System.IO;

namespace Aspose.Words
{
    public class License
    {
        public void SetLicense(string licenseName)
        {
            if (!File.Exists(licenseName)) throw new FileNotFoundException("Cannot find licence file.", licenseName);
            throw new InvalidOperationException("The licence is not accepted.");
        }
    }
}

/*
 * One downloadable file: its URL, a hash, and the local path where it is stored, which the
 * constructor leaves unset.
 */
using System;

namespace UpdaterServiceSetting
{
    [Serializable]
    public class UrlData
    {
        public string Url { get; set; }

        public string Hash { get; set; }

        public string FilePathOnDisk { get; set; }

        public UrlData()
        {
        }

        public UrlData(string url, string hash)
        {
            Url = url;
            Hash = hash;
        }

        public override string ToString()
        {
            // Hash and local path are left out of the text.
            return Url;
        }
    }
}

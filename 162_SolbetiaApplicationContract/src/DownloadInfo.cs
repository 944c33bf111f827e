/*
 * Holds a file download's status flags and last download time; the derived type adds one flag for
 * objects with a transient buffer.
 */
using System;

namespace Solbetia.Application.Contract
{
    public class DownloadInfo
    {
        public DownloadInfo()
        {
            // A nullable DateTime already defaults to null, so this assignment changes nothing.
            LastDownladedTime = null;
        }


        public bool IsDownloading {get;set; }
        public DateTime? LastDownladedTime { get; set; }
        public bool IsExpired { get; set; }
        public bool IsFileExist { get; set; }
    }

    public class ObjectDownloadInfo : DownloadInfo
    { 
        public bool HasTransientBuffer { get; set; }
    }
}

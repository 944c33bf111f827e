/*
 * Locking model that skips opening the log file while its appender's threshold is Off, returning a
 * null stream instead.
 */
using System.IO;
using log4net.Appender;
using log4net.Core;

namespace DX.Log4Net
{
    public class MyLock : FileAppender.MinimalLock
    {
        public override Stream AcquireLock()
        {
            if (this.CurrentAppender.Threshold == Level.Off)
            {
                return null;
            }
            return base.AcquireLock();
        }
    }
}

using log4net.Appender;

namespace DX.Log4Net
{
    internal class CustomFileAppender : RollingFileAppender
    {
        // Flag to indicate if this is the first time logging
        private bool isFirstTime = true;

        protected override void OpenFile(string fileName, bool append)
        {
            // The first open is skipped, so no file is created until a later reopen.
            if (this.isFirstTime)
            {
                this.isFirstTime = false;
                return;
            }
            base.OpenFile(fileName, append);
        }
    }
}

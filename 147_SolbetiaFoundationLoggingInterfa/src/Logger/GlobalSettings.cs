namespace Solbetia.Foundation.Logger.Interfaces
{
    /// <summary>
    /// How a logger prefixes each message with its caller (declared nowhere in the suite; written from
    /// Log4NetLoggerImpl, which builds it as (0, true, false, false) and reads these four values).
    /// </summary>
    public class GlobalSettings
    {
        public GlobalSettings(int callingMethodLevel, bool shouldAddCallingMethod, bool shouldAddNameSpace, bool shouldAddLineNumber)
        {
            CallingMethodLevel = callingMethodLevel;
            ShouldAddCallingMethod = shouldAddCallingMethod;
            ShouldAddNameSpace = shouldAddNameSpace;
            ShouldAddLineNumber = shouldAddLineNumber;
        }

        /// <summary>
        /// How many frames above the direct caller the named method is taken from; 0 is the caller.
        /// </summary>
        public int CallingMethodLevel { get; set; }

        public bool ShouldAddCallingMethod { get; set; }

        public bool ShouldAddNameSpace { get; set; }

        public bool ShouldAddLineNumber { get; set; }
    }
}

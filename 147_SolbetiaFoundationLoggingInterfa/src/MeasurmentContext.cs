using System;

namespace Solbetia.Foundation.Logging.Interfaces
{
    /// <summary>
    /// Defines a class to use the Logging service to measure the code execution.
    /// </summary>
    public class MeasurmentContext : IDisposable
    {
        /// <summary>
        /// Required: the constructor throws if it is null, so Write never runs on a null service.
        /// </summary>
        private ILoggingService _loggingService;
        /// <summary>
        /// A time of day, not a full timestamp; the elapsed time is the difference between two such
        /// values.
        /// </summary>
        private TimeSpan _executionStart;
        /// <summary>
        /// May be null, since the constructor stores the argument as given.
        /// </summary>
        private string _executionBlockName = string.Empty;
        private LogPriorityLevel _priority;
        private LogSeverityLevel _severity;
        /// <summary>
        /// Stored as given; null is not rejected here.
        /// </summary>
        private string _category;


        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurmentContext" /> class.
        /// </summary>
        /// <param name="loggingService">An instance of the Logging service.</param>
        /// <param name="executionBlockName">The name of the execution block to be logged.</param>
        public MeasurmentContext(ILoggingService loggingService, string executionBlockName) :
            this(loggingService, executionBlockName, LogPriorityLevel.Normal, LogSeverityLevel.Information, "Debug")
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurmentContext" /> class.
        /// </summary>
        /// <param name="loggingService">An instance of the Logging service.</param>
        /// <param name="executionBlockName">The name of the execution block to be logged.</param>
        /// <param name="priority">the <see cref="Solbetia.Foundation.Logging.Interfaces.LogPriorityLevel" /> used by the execution measurment.</param>
        /// <param name="severity">the <see cref="Solbetia.Foundation.Logging.Interfaces.LogSeverityLevel" /> used by the execution measurment.</param>
        /// <param name="category">the log category used by the execution measurment.</param>
        public MeasurmentContext(ILoggingService loggingService, string executionBlockName, LogPriorityLevel priority,
            LogSeverityLevel severity, string category)
        {
            // Fail at once rather than on Dispose, where the null would only show up when the
            // block ends.
            if (loggingService == null)
            {
                throw new ArgumentNullException("loggingService");
            }

            // Fields are set before the start time is taken, so the setup does not count toward
            // the measured time.
            this._loggingService = loggingService;
            this._executionBlockName = executionBlockName;
            this._priority = priority;
            this._severity = severity;
            this._category = category;

            // Taken last so the measured span starts as close as possible to the caller's block.
            this._executionStart = DateTime.Now.TimeOfDay;
            
        }

        /// <summary>
        /// Logs the current execution measurment time.
        /// </summary>
        public void ReportExecutionMeasure()
        {
            // Elapsed time since construction; for example, a start of 10:00:00 and a report at
            // 10:00:02.5 gives 00:00:02.5000000.
            TimeSpan executionTime = DateTime.Now.TimeOfDay - this._executionStart;
            // Each call writes a new entry, so calling this before Dispose logs the block twice.
            this._loggingService.Write(string.Format("Total execution time of block [{0}] is: {1}", this._executionBlockName, executionTime.ToString()), this._category, this._priority, this._severity);
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the measurment context.
        /// </summary>
        public void Dispose()
        {
            // Lets a using block log its duration when it ends, even if the block throws.
            this.ReportExecutionMeasure();
        }

        #endregion
    }
    
}

/*
 * Owns a one-shot watchdog timer for a reference-code run. CreateServiceTimer starts the timer. If
 * it fires while the notification manager does not report work in progress, it records a timeout
 * error and marks operations complete. InitCiscoReferenceCodeHelperUtils must supply both managers
 * before the timer fires, because the handler uses them unchecked.
 */
using CiscoHashCodeHelper.Interfaces;
using System.Timers;

namespace CiscoHashCodeHelper
{
    public class CiscoReferenceCodeHelperUtils : ICiscoReferenceCodeHelperUtils
    {
        /// <summary>
        /// Interval in milliseconds: 400000 ms is 400 seconds, or 6 minutes 40 seconds.
        /// </summary>
        private int DEFAULT_TIME_OUT = 400000;
        private System.Timers.Timer m_serviceTimer;

        public System.Timers.Timer ServiceTimer { get{ return m_serviceTimer; } set{ m_serviceTimer=value; } }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public INotificationManager NotificationManagerProperty { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public IErrorsManager ErrorManager { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public void CreateServiceTimer()
        {
            this.ServiceTimer = CreateTimer(DEFAULT_TIME_OUT);
            this.ServiceTimer.Start();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no synchronizing object
        /// is set.
        /// </summary>
        internal void serviceTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // While work is still in progress the handler does nothing, and since AutoReset is
            // false no later check follows.
            if (NotificationManagerProperty.InProgress() == true)
            {
                return;
            }
            // we passed the timeout .. by that , kill the service
            ErrorManager.AddError(Constant.ErrorMessages.TIMER_TIMEOUT);
            NotificationManagerProperty.OperationsComplete = true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal System.Timers.Timer CreateTimer(int timeOutInMiliseconds)
        {
            m_serviceTimer = new System.Timers.Timer(timeOutInMiliseconds);
            // AutoReset false makes the timer fire at most once per Start.
            m_serviceTimer.AutoReset = false;
            m_serviceTimer.Elapsed += serviceTimer_Elapsed;

            return this.m_serviceTimer;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public virtual void AbortServiceTimer()
        {
            if (ServiceTimer != null)
            {
                this.ServiceTimer.Stop();
                this.ServiceTimer.Close();
                // Nulling the reference makes later AbortServiceTimer calls no-ops.
                this.ServiceTimer = null;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public void InitCiscoReferenceCodeHelperUtils(IErrorsManager errorManager, INotificationManager notificationManager)
        {

            this.ErrorManager = errorManager;
            this.NotificationManagerProperty = notificationManager;
        }
    }
}

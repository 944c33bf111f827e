using System;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.Views.Utils;

namespace Solbetia.WpfControls.ViewModels.Utils
{
    /// <summary>
    /// ViewModel instance for the Progress Window. (Called by ProgressService)
    /// </summary>
    public class ProgressWindowVm : ViewModelBase, IDisposable
    {
        private string _message;
        private string _caption;
        private bool _dontShowAgain;

        /// <summary>
        /// Event for Progress
        /// </summary>
        public event ProgressEventStatus ProgressEventStatus;

        /// <summary>
        /// Delegate property for ProgressEventStatus.
        /// </summary>
        private ProgressEventStatus DelegateEventStatus { get; set; }

        /// <summary>
        ///     Constructor ProgressWindowVm.
        /// </summary>
        /// <param name="message">Message for the ProgressWindow</param>
        /// <param name="caption">Caption for ProgressWindow</param>
        /// <param name="progressEventStatus">Optional handler for the progress event</param>
        public ProgressWindowVm(string message, string caption = null, ProgressEventStatus progressEventStatus = null)
        {
            Message = message;
            DontShowAgain = false;
            Caption = caption;

            // The handler is kept in DelegateEventStatus so Dispose can detach exactly this one;
            // handlers added from outside stay attached.
            if (progressEventStatus != null)
                ProgressEventStatus += DelegateEventStatus = progressEventStatus;
        }

        /// <summary>
        /// ProgressWindow instance
        /// </summary>
        public ProgressWindow Window { get; set; }

        /// <summary>
        /// Message for the ProgressWindow
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                RaisePropertyChanged(() => Message);
            }
        }

        /// <summary>
        /// Caption for ProgressWindow
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                RaisePropertyChanged(() => Caption);
            }
        }

        /// <summary>
        /// Flag to stop showing the ProgressWindow
        /// </summary>
        public bool DontShowAgain
        {
            get { return _dontShowAgain; }
            set
            {
                _dontShowAgain = value;
                RaisePropertyChanged(() => DontShowAgain);
            }
        }

        /// <summary>
        /// Calling when the result of (function passed to ProgressService.ExecuteFunctionWithProgressAutomatically) is true/false.
        /// </summary>
        /// <param name="status">True or false</param>
        public void InvokeEvent(ProgressStatus status)
        {
            // Null-conditional call: with no subscriber this does nothing.
            ProgressEventStatus?.Invoke(this, status);
        }

        #region Dispose Pattern

        /// <summary>
        /// Set by the first Dispose call; later calls return early, so unsubscribing and closing
        /// the state run once per Dispose(bool).
        /// </summary>
        public bool Disposed { get; set; }

        /// <summary>
        ///     Dispose object.
        /// </summary>
        /// <param name="disposing">State.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Check if disposing has already been done.
            if (Disposed)
                return;

            // Set state & free resources.
            Disposed = true;

            // The finalizer path (disposing false) touches no managed members, so the handler is
            // left attached.
            if (!disposing)
                return;

            #region free resources

            // Removes only the constructor-supplied handler; if none was given, the event is left
            // as is.
            if (DelegateEventStatus != null)
                ProgressEventStatus -= DelegateEventStatus;

            #endregion

            // Finalize dispose process.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// IDisposable method.
        /// </summary>
        public void Dispose()
        {
            // The window is closed after the event is detached, and on every Dispose() call, not
            // just the first, since Disposed does not guard this line.
            Dispose(true);

            // Close the view.
            Window?.CloseWindow();
        }

        #endregion
    }
}

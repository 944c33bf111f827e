namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    using Solbetia.WpfControls.Base.Commands;
    using Solbetia.WpfControls.Model.HubProjectRepository;
    using System.Windows.Input;

    /// <summary>
    /// View model that defines the actions related to the form.
    /// </summary>
    public class HubSynchVm : ViewModelBase
    {
        /// <summary>
        /// Close the form.
        /// </summary>
        private ICommand _closeCommand;

        /// <summary>
        /// Saves the state of the synchronized.
        /// </summary>
        private SynchState _synchronizedState;

        /// <summary>
        /// View model for the wpf HubSynch form.
        /// </summary>
        public HubSynchVm()
        {
            // Cancelled stays true unless CloseCommandExecute runs, so closing the window any
            // other way reads as cancelled.
            Cancelled = true;
            // DxOverrideRepository is the direction preselected when the dialog opens.
            SynchronizedState = SynchState.DxOverrideRepository;
        }

        /// <summary>
        /// Gets or sets the state of the synchronized.
        /// </summary>
        /// <value>The state of the synchronized.</value>
        public SynchState SynchronizedState
        {
            get
            {
                return _synchronizedState;
            }

            set
            {
                _synchronizedState = value;
                RaisePropertyChanged(() => SynchronizedState);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="HubSynchVm"/> is cancelled.
        /// </summary>
        /// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
        public bool Cancelled { get; set; }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(param => CloseCommandExecute()));
            }
        }

        /// <summary>
        /// Cancels the dialog.
        /// </summary>
        protected virtual void CloseCommandExecute()
        {
            // Despite the summary, this path marks the dialog as confirmed by clearing Cancelled.
            Cancelled = false;
        }
    }
}

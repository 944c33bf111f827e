namespace Solbetia.WpfControls.ViewModels.ProfileLimited
{
    /// <summary>
    /// Backs the limited profile notice, holding its text and the "don't show again" choice.
    /// </summary>
    public class ProfileLimitedMsgVm: ViewModelBase
    {
        private bool notShowAgain;
        /// <summary>
        /// property to represent the checkbox for notshow again is checked or not
        /// </summary>
        public bool NotShowAgain
        {
            get
            {
                return this.notShowAgain;
            }
            set
            {
                // Change notification is raised only when the value actually changes.
                if (value != this.notShowAgain)
                {
                    this.notShowAgain = value;
                    RaisePropertyChanged("NotShowAgain");
                }
            }
        }
        /// <summary>
        /// property to represent the contentstr 
        /// </summary>
        public string MessageText { get; internal set; }
    }
}

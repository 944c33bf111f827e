namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    /// <summary>
    /// View model that defines the actions related to the form.
    /// </summary>
    public class SfLoginVm : ViewModelBase
    {
        /// <summary>
        /// User name.
        /// </summary>
        private string _user;

        /// <summary>
        /// User password.
        /// </summary>
        private string _password;

        /// <summary>
        /// App Token.
        /// </summary>
        private string _token;

        /// <summary>
        /// View model for the sign in form.
        /// </summary>
        /// <param name="user">User Name.</param>
        /// <param name="password">Password.</param>
        /// <param name="token">Token value.</param>
        public SfLoginVm(string user = "", string password = "", string token = "")
        {
            // Values are stored straight into the fields, so construction raises no change
            // notification.
            _user = user;
            _password = password;
            _token = token;
        }

        /// <summary>
        /// Gets or sets the User.
        /// </summary>
        /// <value>The User.</value>
        public string UserName
        {
            get
            {
                return _user;
            }

            set
            {
                // Every assignment notifies, even when the value is unchanged.
                _user = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        /// <summary>
        /// Gets or sets the Password.
        /// </summary>
        /// <value>The Password.</value>
        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                _password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        /// <summary>
        /// Gets or sets the Token.
        /// </summary>
        /// <value>The Token.</value>
        public string Token
        {
            get
            {
                return _token;
            }

            set
            {
                _token = value;
                RaisePropertyChanged(() => Token);
            }
        }
    }
}

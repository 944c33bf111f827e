/*
 * Plain holder for a username, password, token, domain and default-credentials flag, implementing
 * IConnectorsCredentials. The parameterless constructor leaves the strings empty and the flag
 * true. The other constructor sets all five values from its arguments without checking them, so
 * nulls are stored as given.
 */
using RenveRix.common.interfaces;

namespace RenveRix.common
{
    public class Credentials : IConnectorsCredentials
    {
        public Credentials()
        {
        }

        public Credentials(string username, string password, string token, string domain, bool defaultCredentials)
        {
            _username = username;
            _password = password;
            _token = token;
            _domain = domain;
            _defaultCredentials = defaultCredentials;
        }

        private string _username = "";
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        private string _password = "";
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _token = "";
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }

        private string _domain = "";
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        /// <summary>
        /// Starts true, so a Credentials built without arguments reports default credentials until
        /// this is changed.
        /// </summary>
        private bool _defaultCredentials = true;
        public bool DefaultCredentials
        {
            get { return _defaultCredentials; }
            set { _defaultCredentials = value; }
        }
    }
}

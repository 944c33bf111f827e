using Solbetia.Foundation.CommunicationServiceContract;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    /// <summary>
    /// Temporary solution until all applications do setup ICiscoCridentialsProvider in constructor parameter
    /// </summary>
    class TmpCiscoCridentialsProvider : ICiscoCridentialsProvider
    {
        /// <summary>
        /// Ignores the STK and returns the same fixed user name and password for every call.
        /// </summary>
        public UserCridentials GetCridentials(string STK)
        {
            return new UserCridentials() { UserName = "<user-name>", Password = "<password>" };
        }
    }
}

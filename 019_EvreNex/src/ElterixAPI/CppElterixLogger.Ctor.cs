using JalreTix.interfaces;

namespace ElterixAPI
{
    public partial class CppElterixLogger
    {
        public CppElterixLogger()
        {
        }

        /// <summary>
        /// Forwards to the given logger; a null logger drops every write.
        /// </summary>
        public CppElterixLogger(ILogger logger)
        {
            this.logger = logger;
        }
    }
}

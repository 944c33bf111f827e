/*
 * Base exception for data access failures; its three constructors pass the message and inner
 * exception to ApplicationException.
 */
namespace Solbetia.Foundation.Catalog.Services.Common
{
    public class DalException : System.ApplicationException
    {
        public DalException()
        {
        }

        public DalException(string message)
            : base(message)
        {
        }

        public DalException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

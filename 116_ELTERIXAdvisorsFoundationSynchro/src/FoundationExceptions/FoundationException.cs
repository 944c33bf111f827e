/*
 * An exception that writes its message, and any inner exception, to the default logger at info
 * level as it is constructed, so an instance is logged even if it is never thrown.
 */
using ELTERIX.Advisors.Foundation.Model;
using System;

namespace ELTERIX.Advisors.Foundation.Synchronizer.FoundationExceptions
{
    public class FoundationException : Exception
    {
        public string ErrorMessage { get; private set; }

        public FoundationException(string errorMessage) : base(errorMessage)
        {
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo(errorMessage);
        }

        public FoundationException(string errorMessage, Exception innerException) : base(errorMessage, innerException)
        {
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo(errorMessage, innerException);
        }

        public override string ToString()
        {
            return $"Foundation: {base.ToString()}";
        }
    }
}

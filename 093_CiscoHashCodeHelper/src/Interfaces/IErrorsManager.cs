/*
 * Collects error messages keyed by RefCodeError, with AddError overloads taking a message alone,
 * with a device identifier, or with identifier and severity.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using System.Collections.Generic;

    public interface IErrorsManager
    {
        Dictionary<RefCodeError, string> ErrorMessages { get; set; }

        void InitErrorManager(Dictionary<RefCodeError, string> errorMessages);
        void AddError(string errMsg, string deviceIdentifier, string severety);
        void AddError(string errMsg);
        void AddError(string errMsg, string deviceIdentifier);
    }
}

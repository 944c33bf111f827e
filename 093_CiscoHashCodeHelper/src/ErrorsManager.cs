/*
 * Records errors into a dictionary the caller hands in, so the caller finds them there after the
 * load; every add goes through one lock, and the short overloads file an error as critical, with
 * an empty device for load-wide errors.
 */
using System.Collections.Generic;
using CiscoHashCodeHelper.Interfaces;

namespace CiscoHashCodeHelper
{
    /// <summary>
    /// Collects a load's errors into the caller's dictionary. Responses arrive on several threads,
    /// so adding is locked.
    /// </summary>
    public class ErrorsManager : IErrorsManager
    {
        private readonly object _lock = new object();

        public Dictionary<RefCodeError, string> ErrorMessages { get; set; }

        public void InitErrorManager(Dictionary<RefCodeError, string> errorMessages)
        {
            ErrorMessages = errorMessages ?? new Dictionary<RefCodeError, string>();
        }

        public void AddError(string errMsg, string deviceIdentifier, string severety)
        {
            lock (_lock)
            {
                if (ErrorMessages == null)
                {
                    ErrorMessages = new Dictionary<RefCodeError, string>();
                }
                // RefCodeError does not override equality, so each new key is distinct and Add
                // does not throw for repeated errors of one device or message.
                ErrorMessages.Add(new RefCodeError { DeviceIdentifier = deviceIdentifier ?? string.Empty, Severety = severety }, errMsg);
            }
        }

        public void AddError(string errMsg)
        {
            AddError(errMsg, string.Empty, Constant.Severety.CRITICAL);
        }

        public void AddError(string errMsg, string deviceIdentifier)
        {
            AddError(errMsg, deviceIdentifier, Constant.Severety.CRITICAL);
        }
    }
}

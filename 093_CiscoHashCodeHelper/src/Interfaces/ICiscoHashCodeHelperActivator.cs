/*
 * Contract that the activator's CreateInstance hands to callers: load reference codes for a device
 * collection or from a root device, read one device's validation state, and follow progress and
 * completion events.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using JalreTix;
    using ElterixAPI;
    using System.Collections;
    using System.Collections.Generic;

    public interface ICiscoHashCodeHelperActivator
    {
        string RefCodeAttributeName { get; }
        event LoadHashCodeCompletedEventHandler LoadHashCodeCompletedEvent;
        event LoadHashInProgressEventHandler LoadHashInProgressEvent;
         bool LoadHashCode(IEnumerable devices, ref Dictionary<RefCodeError, string> errMessages);
        bool LoadHashFromRoot(NreAPI.Device rootDevice, ref Dictionary<RefCodeError, string> errMessages);
        Validation GetDeviceValidationStatus(NreAPI.Device dev);
    }
}

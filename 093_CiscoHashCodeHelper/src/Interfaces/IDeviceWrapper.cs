namespace CiscoHashCodeHelper.Interfaces {
    using System.Collections.Generic;

    /// <summary>
    /// Wraps a device so its hierarchy can be walked when building and matching validation
    /// requests.
    /// </summary>
    public interface IDeviceWrapper {
        /// <summary>
        /// Build the xml req that needs to be send to csc ws for validation
        /// </summary>
        /// <returns>validation request xml</returns>
        string GetValidationCheckRequestWS();

        /// <summary>
        /// Find the device by the supplied refCode
        /// </summary>
        /// <param name="devToFind">RefCode of the device to find</param>
        IDeviceWrapper Find(string devToFind);

        /// <summary>
        /// Get direct physical childeren of this device
        /// </summary>
        /// <returns>List of the direct physical childeren</returns>
        List<IDeviceWrapper> GetPhysicalChildrenConsideringSystemRelation();

        /// <summary>
        /// Only Cisco devices take part in validation requests.
        /// </summary>
        bool IsCiscoDevice();
    }
}

/*
 * Engine helpers for reference-code work: building request XML for a device, reading the service
 * URL, credentials and timeout, picking matching devices from a collection or scope, and checking
 * validation state.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using NreAPI;
    using System.Collections;
    using System.Collections.Generic;

    public interface IEngineUtils
    {
        string CreateRequestXmlForListBomDevice(NreAPI.Device dev);
        /// <summary>
        /// All four values come back through ref parameters, apart from the bool result.
        /// </summary>
        bool GetCiscoCredentials(ref string webUrl, ref string userName, ref string passWord, ref int timeOut);
        List<Device> GetCiscoDevices(IEnumerable devices);
        string GetRequestXmlForDevice(NreAPI.Device dev);
        List<NreAPI.Device> GetScopeCiscoDevices(NreAPI.Device device);

        Validation GetValidationStatus(NreAPI.Device dev);

        bool IsDevicesPassedValidation(IEnumerable devices);

        string FixRequest(string req);
    }
}

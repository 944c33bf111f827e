/*
 * Handles one completed prepareConfigSet call. It finds the device data by the GUID passed as user
 * state, files failures under the device's name and stores the parsed product-path to
 * reference-code map on that data. The finally step counts every answer, so the notification
 * manager can end the load once all devices have replied.
 */
using System;
using CiscoHashCodeHelper.CiscoICTWebService;
using CiscoHashCodeHelper.Interfaces;

namespace CiscoHashCodeHelper
{
    /// <summary>
    /// Takes each prepareConfigSet answer back to the device it was asked for (the request's GUID
    /// is its user state), keeps the reference codes read from it on that device's data and counts
    /// the answer, failed or not.
    /// </summary>
    public class ResponseHandler : IResponseHandler
    {
        private IErrorsManager _errorsManager;
        private IDeviceDeviceDataManager _deviceMapper;
        private INotificationManager _notificationManager;

        public IXmlResponseParser XmlResponseParser { get; set; } = new XmlResponseParser();

        public void InitResponseHandler(IErrorsManager errorsManager, IDeviceDeviceDataManager deviceMapper, INotificationManager notificationManager)
        {
            _errorsManager = errorsManager;
            _deviceMapper = deviceMapper;
            _notificationManager = notificationManager;
        }

        public void HandleReponse(prepareConfigSetCompletedEventArgs e)
        {
            try
            {
                DeviceData devData;
                // A missing or unknown GUID leaves no device to name, so the failure is filed as a
                // load-wide general error.
                string guid = e.UserState as string;
                if (guid == null || !_deviceMapper.DevicesMap.TryGetValue(guid, out devData))
                {
                    _errorsManager.AddError(Constant.ErrorMessages.GENERAL_ERROR);
                    return;
                }
                string deviceName = Convert.ToString(devData.WorkingDevice?.GetPropertyValue("Name"));
                // Cancelled and failed calls must return before e.Result is read, because Result
                // rethrows through RaiseExceptionIfNecessary; a cancel is counted but records no
                // error.
                if (e.Cancelled)
                {
                    return;
                }
                if (e.Error != null)
                {
                    _errorsManager.AddError(e.Error.Message, deviceName);
                    return;
                }
                string errMsg = null;
                devData.mapCiscoProductPathToCiscoProductReference = XmlResponseParser.ParseResponseXmlGetRefCode(e.Result, ref errMsg);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    _errorsManager.AddError(errMsg, deviceName);
                }
            }
            catch (Exception ex)
            {
                _errorsManager.AddError(ex.Message);
            }
            finally
            {
                // This runs on every path, including the early returns and the catch, so each
                // answer is counted and the progress thread can stop.
                _notificationManager.NotifyOnRetriveResponse();
            }
        }
    }
}

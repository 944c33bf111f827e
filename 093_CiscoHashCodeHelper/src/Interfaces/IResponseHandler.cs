/*
 * Handles prepareConfigSet completion results once an init call has supplied the error,
 * device-data and notification managers.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using CiscoHashCodeHelper.CiscoICTWebService;

    public interface IResponseHandler
    {
        void HandleReponse(prepareConfigSetCompletedEventArgs e);
 
        void InitResponseHandler(IErrorsManager errorsManager, IDeviceDeviceDataManager deviceMapper, 
            INotificationManager notificationManager);
    }
}

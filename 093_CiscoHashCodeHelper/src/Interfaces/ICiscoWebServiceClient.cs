/*
 * Web-service client contract: Create returns an ICTWS proxy built from the error, engine,
 * device-data and notification helpers, and the other members send requests, wait for responses or
 * abort.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using CiscoHashCodeHelper.CiscoICTWebService;
    using System.ServiceModel;

    public interface ICiscoWebServiceClient 
    {
        ICTWS Create(IErrorsManager errorsManager, IEngineUtils engineUtils, 
            IDeviceDeviceDataManager deviceMapper, INotificationManager notificationManager);

        bool SendRequestsForDevices();

        bool WaitForResponse();

        void AbortWebService();
    }
}

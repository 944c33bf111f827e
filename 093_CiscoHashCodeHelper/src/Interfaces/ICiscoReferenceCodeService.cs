/*
 * Service contract that updates reference codes for a device list and reports through the error
 * and notification managers it is given.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using NreAPI;

    public interface ICiscoReferenceCodeService
    {
         bool UpdateRefCodeForDevices(System.Collections.Generic.List<NreAPI.Device> devices, IErrorsManager errorManager,
            INotificationManager NotificationManagerProperty, ICiscoWebServiceClient client = null);

        /// <summary>
        /// The client is passed by ref, so the call can replace or clear the caller's reference.
        /// </summary>
        void AbortService(ref ICiscoWebServiceClient client);
    }
}

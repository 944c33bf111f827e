/*
 * Utility contract: an init call takes the error and notification managers, and a service timer is
 * then created or aborted.
 */
namespace CiscoHashCodeHelper.Interfaces
{
    using ElterixAPI;

    public interface ICiscoReferenceCodeHelperUtils
    {
        void InitCiscoReferenceCodeHelperUtils(IErrorsManager errorManager, INotificationManager notificationManager);

        void CreateServiceTimer();

        void AbortServiceTimer();
    }
}

/*
 * Abstract status provider reached through a static Instance; it reports download state for the
 * service, price and service-level files and exposes settable completion callbacks that take a
 * bool status.
 */
namespace Solbetia.Application.Contract
{
    public abstract class IStatusInfo
    {
        public static IStatusInfo Instance
        {
            get {
                // Returns null until a derived class assigns s_IStatusInfo.
                return s_IStatusInfo;
            }
        }
        
        public abstract DownloadInfo GetServiceFileInfo();
        public abstract DownloadInfo GetPriceFileInfo();
        public abstract ObjectDownloadInfo GetServiceLevelInfo();


        protected static IStatusInfo s_IStatusInfo;
        public abstract void StartDownloadServiceFileInfo();

        public delegate void DownloadFinished(bool status);

        public abstract DownloadFinished OnDownloadServicesFinished { get; set; }
        public abstract DownloadFinished OnDownloadPriceFinished { get; set; }
        public abstract DownloadFinished OnDownloadServiceLevelsFinished { get; set; }
    }
}

/*
 * Reports download status for three data sets (the services file, the price file and service
 * levels) and relays download-finished notifications to subscribers. Init publishes the
 * SQLite-backed provider and, on its first run, creates the shared s_IStatusInfo instance and
 * hooks the provider callbacks. Those callbacks look up s_IStatusInfo each time they fire, so they
 * reach whichever instance is current. The two locked handler properties guard the delegates that
 * these callbacks read from other threads.
 */
using System;
using BeldeTia.Services;
using Solbetia.Application.Contract;
using Solbetia.Utils.OnlineDataHelper;

namespace Solbetia.Application.Info
{
    public class StatusInfoImpl : IStatusInfo
    {
        public static bool Init()
        {

            // The engine variable holds a provider only in SQLite mode; otherwise it is cleared to
            // null, so callers must expect no provider.
            NreAPI.Device.EngineVariable[".CiscoExternalServiceDataProvider"] =
                CCWServiceProvider.IsSQLite ? new ExternalServiceDataProvider() : null;

            // Callbacks are registered only once; later Init calls refresh only the engine
            // variable above.
            if (s_IStatusInfo == null)
            {
                s_IStatusInfo = new StatusInfoImpl();
                CCWServiceProvider.SetDownloadFinishedEvent(
                    (cur) =>
                    {
                        // Copying the handler to a local means a subscriber removed after the null
                        // check is not invoked through a null reference.
                        var handler = s_IStatusInfo.OnDownloadServicesFinished;
                        if (handler != null)
                            handler(cur);
                    });

                TechnicalServiceDetailsServiceOAGI.SetDownloadFinishedEvent(cur =>
                {
                    var handler = s_IStatusInfo.OnDownloadServiceLevelsFinished;
                    if (handler != null)
                        handler(cur);
                });
            }

            return true;

        }


        public override DownloadInfo GetServiceFileInfo()
        {
            DownloadInfo info = new DownloadInfo()
            {
                IsDownloading = CCWServiceProvider.IsLoading()
            };

            ServicesPackageDownloadInfo sInfo = CCWServiceProvider.GetLastDownloadedFileInfo();

            if (sInfo != null)
            {
                info.LastDownladedTime = sInfo.LatModifiedDate;
                // Expired when now is past the last modified time plus ExpiresIn days. For
                // example, a file modified 10 days ago with ExpiresIn 7 gives a deadline 3 days
                // ago, so it is expired. A missing time falls back to now, which is not expired
                // unless ExpiresIn is negative.
                info.IsExpired = DateTime.Compare(DateTime.Now, info.LastDownladedTime.GetValueOrDefault(DateTime.Now).AddDays(CCWServiceProvider.ExpiresIn)) > 0;
                info.IsFileExist = true;
            }
            else
            {

                info.IsFileExist = false;
            }

            return info;
        }

        public override DownloadInfo GetPriceFileInfo()
        {

            CiscoUpToDatePriceManager.CiscoUpToDatePriceManager priceManager
                = CiscoUpToDatePriceManager.CiscoUpToDatePriceManager.Instance;

            // Without a price manager, the result reports no file and no active download.
            if(priceManager==null)
                return new DownloadInfo()
                {
                    IsDownloading = false,
                    IsFileExist = false
                };

            var fileInfo = priceManager
                .GetLastUpdateTimeFileInfo();


            DownloadInfo info = new DownloadInfo()
            {
                IsDownloading = priceManager.IsDownloading
            };


            if (fileInfo != null)
            {
                info.LastDownladedTime = fileInfo.LastWriteTime;
                // Price files are never reported as expired, whatever their age.
                info.IsExpired = false;
                info.IsFileExist = true;
            }
            else
            {
                info.IsFileExist = false;
            }

            return info;

        }

        public override ObjectDownloadInfo GetServiceLevelInfo()
        {
            ObjectDownloadInfo info = new ObjectDownloadInfo();

            //detect whether where have transientbuffer
            var param = BribeTia.ParamsExplorer.GetDefaultConfigSetRequestParam();
            // With no default request parameters, the result keeps its default values and no
            // status check is made.
            if (param != null)
            {
                bool has_tran = false;
                DateTime? lastdownTime = default(DateTime?);
                bool is_down = false;

                // CheckStatus fills the three locals through ref arguments, and they are then
                // copied into the result.
                TechnicalServiceDetailsServiceOAGI.CheckStatus(param, ref has_tran, ref lastdownTime, ref is_down);

                info.HasTransientBuffer = has_tran;
                info.LastDownladedTime = lastdownTime;
                info.IsDownloading = is_down;
            }

            return info;
        }

        /// <summary>
        /// Replaces the shared instance, so handlers subscribed on the old one no longer receive
        /// service notifications. Only the services callback is re-registered before
        /// CCWServiceProvider.Init() is called again.
        /// </summary>
        public override void StartDownloadServiceFileInfo()
        {
            //re-try to download
            s_IStatusInfo = new StatusInfoImpl();

            CCWServiceProvider
                .SetDownloadFinishedEvent(
                    (cur) =>
                    {
                        var handler = s_IStatusInfo.OnDownloadServicesFinished;
                        if (handler != null)
                            handler(cur);
                    });


            CCWServiceProvider.Init();
        }

        private IStatusInfo.DownloadFinished onDownloadServicesFinished;
        public override IStatusInfo.DownloadFinished OnDownloadServicesFinished
        {
            get
            {
                IStatusInfo.DownloadFinished _d = null;
                // Locking on the instance makes each read and write of the delegate atomic with
                // respect to the setter. The getter returns a snapshot.
                lock (this)
                {
                    _d = onDownloadServicesFinished;
                }
                return _d;
            }
            set
            {
                lock (this)
                {
                    onDownloadServicesFinished = value;
                }
            }
        }

        /// <summary>
        /// Unlike the other two handlers, this auto-property takes no lock.
        /// </summary>
        public override IStatusInfo.DownloadFinished OnDownloadPriceFinished { get; set; }

        private IStatusInfo.DownloadFinished onDownloadServiceLevelFinished;
        public override IStatusInfo.DownloadFinished OnDownloadServiceLevelsFinished
        {
            get
            {
                IStatusInfo.DownloadFinished _d = null;
                lock (this)
                {
                    _d = onDownloadServiceLevelFinished;
                }
                return _d;
            }
            set
            {
                lock (this)
                {
                    onDownloadServiceLevelFinished = value;
                }
            }
        }
    }
}

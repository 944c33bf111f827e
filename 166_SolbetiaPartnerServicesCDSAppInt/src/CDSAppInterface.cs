/*
 * Adapts a CDS service agent to the ICDSAppInterface contract. Each public method asks
 * GetServiceAgent for an agent of the configured type, gives it the caller's credentials, forwards
 * the request, and turns the agent's entity objects into DTO objects. The heaviest path is
 * GetTransaction, which runs five fetches (transaction, hardware, FN, software and Psirt data) on
 * parallel tasks that share one download cancellation token. It then builds one Device per
 * transaction record and attaches the other four results by device Id. The cancel methods cancel
 * and replace the download and upload token sources, which are the only state kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solbetia.PartnerServices.CDS.DTO;
using Solbetia.PartnerServices.CDS.IServiceAgent;
using Solbetia.PartnerServices.CDS.Entities;
using System.Threading;
using System.Threading.Tasks;
using Solbetia.PartnerServices.CDS.Utils;
using Solbetia.PartnerServices.CDS.IAppInterface;

namespace Solbetia.PartnerServices.CDS.AppInterface
{
    /// <summary>
    /// Keeps no per-user state: login details arrive with every call, and only the two cancellation
    /// token sources persist between calls.
    /// </summary>
    public class CDSAppInterface : ICDSAppInterface
    {
        /// <summary>
        /// Members index the tasks array in GetTransaction; NumOfTasks follows the last real
        /// member, so its value (5) is the array length. A new kind of data needs a member added
        /// before NumOfTasks.
        /// </summary>
        private enum TaskName
        {
            TransactionData,
            HardwareData,
            FNData,
            SoftwareData,
            PsirtData,
            NumOfTasks
        };

        /// <summary>
        /// Its token is handed to every task GetTransaction starts; CancelDownLoad cancels it and
        /// swaps in a fresh source so later downloads do not start already cancelled.
        /// </summary>
        private CancellationTokenSource _ctsDownload = new CancellationTokenSource();

        /// <summary>
        /// Upload counterpart of _ctsDownload; CancelUploadLoad cancels and replaces it.
        /// </summary>
        private CancellationTokenSource _ctsUpload = new CancellationTokenSource();

        #region ICDSAppInterface Members

        /// <summary>
        /// Both statuses come from a single agent call for the transaction.
        /// </summary>
        public IServiceStatus GetStatus(ILogin loginObj, string transactionId)
        {
            // verify login
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            // get status
            Entities.ServicesStatus data = agent.GetServicesStatus(transactionId);

            // process statuses
            Status ipv6status;
            // Map the agent's status to the local Status enum by name, ignoring case. Any name
            // with no matching member becomes Unavailable.
            if(!Enum.TryParse<Status>(data.IPv6Status.ToString(), true, out ipv6status))
                ipv6status = Status.Unavailable;

            Status medianetStatus;
            // Same case-insensitive name mapping as above. An unknown Medianet status falls back
            // to Unavailable.
            if(!Enum.TryParse<Status>(data.MedianetStatus.ToString(), true, out medianetStatus))
                medianetStatus = Status.Unavailable;

            // return info
            return new ServiceStatus
            {
                IPv6Status = ipv6status,
                MedianetStatus = medianetStatus
            };
        }

        /// <summary>
        /// Forwards to the agent and returns its bool unchanged.
        /// </summary>
        public bool SubmitIPv6Request(ILogin loginObj, string transactionId)
        {
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            return agent.SubmitIPv6Request(transactionId);
        }

        /// <summary>
        /// Flattens the scorecard into four lists of device names; every other DeviceDetails field
        /// is dropped.
        /// </summary>
        public ICDSIPv6Info GetIPv6Info(ILogin loginObj, string transactionId)
        {
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            IPv6ScorecardResponse raw = agent.GetIpv6Scorecard(transactionId);

            CDSIPv6Info returnVal = new CDSIPv6Info();

            // A null scorecard yields a CDSIPv6Info with no lists assigned, rather than null.
            if (raw != null)
            {
                // Each list is assigned only when its source collection is non-null, so a missing
                // category keeps the CDSIPv6Info default while an empty one becomes an empty list.
                if (raw.DeviceIpv6Capable != null)
                {
                    List<string> capList = new List<string>();
                    foreach (DeviceDetails device in raw.DeviceIpv6Capable)
                    {
                        capList.Add(device.DeviceName);
                    }
                    returnVal.IPv6Capable = capList;
                }

                if (raw.DeviceIpv6NotCapable != null)
                {
                    List<string> naList = new List<string>();
                    foreach (DeviceDetails device in raw.DeviceIpv6NotCapable)
                    {
                        naList.Add(device.DeviceName);
                    }
                    returnVal.IPv6NotCapable = naList;
                }

                if (raw.DevicesReqFurAnalysis != null)
                {
                    List<string> fuAnalysisList = new List<string>();
                    foreach (DeviceDetails device in raw.DevicesReqFurAnalysis)
                    {
                        fuAnalysisList.Add(device.DeviceName);
                    }
                    returnVal.IPv6FurtherAnalysis = fuAnalysisList;
                }

                if (raw.DevicesReqUpgrade != null)
                {
                    List<string> reqUpgradeList = new List<string>();
                    foreach (DeviceDetails device in raw.DevicesReqUpgrade)
                    {
                        reqUpgradeList.Add(device.DeviceName);
                    }
                    returnVal.IPv6ReqUpgrade = reqUpgradeList;
                }
            }

            return returnVal;
        }

        public bool SubmitMedianetRequest(ILogin loginObj, string transactionId, IEnumerable<IMedianetDevice> medianetDevices)
        {
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            // Stays null when medianetDevices is null, so the agent receives null rather than an
            // empty list.
            List<IMedianetInfo> mediaNetDevices = null;

            if (medianetDevices != null)
            {
                mediaNetDevices = new List<IMedianetInfo>();
                DTO.FocusArea focus;
                DTO.PlaceInNetwork place;
                foreach (IMedianetDevice device in medianetDevices)
                {
                    // TryParse matches by member name, ignoring case; on failure it sets focus to
                    // the enum's zero value, so an unmatched FocusArea is sent as that value
                    // instead of being rejected.
                    Enum.TryParse<DTO.FocusArea>(device.FocusArea.ToString(), true, out focus);
                    // Same mapping for PlaceInNetwork; both locals are overwritten on every
                    // iteration, so no value carries over from the previous device.
                    Enum.TryParse<DTO.PlaceInNetwork>(device.PlaceInNetwork.ToString(), true, out place);
                    mediaNetDevices.Add(new MedianetInfo
                    {
                        DeviceId = device.DeviceId,
                        FocusArea = focus,
                        PlaceInNetwork = place
                    });
                }
            }

            return agent.SubmitMedianetRequest(transactionId, mediaNetDevices);
        }

        /// <summary>
        /// Copies each report row field by field into a CDSMedinetInfo and returns a filled list,
        /// so the agent's sequence is enumerated once, here.
        /// </summary>
        public IEnumerable<ICDSMedianetInfo> GetMedianetInfo(ILogin loginObj, string transactionId)
        {
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            IEnumerable<IMedinetDataObj> data = agent.GetMedianetAssesmentReport(transactionId);

            List<ICDSMedianetInfo> medianetInfoLst = new List<ICDSMedianetInfo>();

            foreach (IMedinetDataObj info in data)
            {
                medianetInfoLst.Add(new CDSMedinetInfo
                {
                    DeviceId = info.DeviceId,
                    FocusArea = info.FocusArea,
                    Ipaddress = info.Ipaddress,
                    ManagedDeviceId = info.ManagedDeviceId,
                    MedianetEnabled = info.MedianetEnabled,
                    PhysicalElementId = info.PhysicalElementId,
                    Pin = info.Pin,
                    ProductFamily = info.ProductFamily,
                    RecommendedPackage = info.RecommendedPackage,
                    SoftwareElementId = info.SoftwareElementId,
                    SoftwareVersion = info.SoftwareVersion,
                    TrxnId  = info.TrxnId
                });
            }

            return medianetInfoLst;
        }

        /// <summary>
        /// Order matters: cancelling first makes tasks from GetTransaction that have not yet
        /// started end as cancelled, replacing the source gives the next download an uncancelled
        /// token, and the agent is then told to cancel its own work. Fetches already running are
        /// not stopped by the token.
        /// </summary>
        public void CancelDownLoad(ILogin loginObj)
        {
            _ctsDownload.Cancel();

            _ctsDownload = new CancellationTokenSource();
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);
            agent.CancelDownLoad();            
        }

        /// <summary>
        /// Same cancel-then-replace sequence as CancelDownLoad, applied to the upload source and
        /// the agent's upload cancel.
        /// </summary>
        public void CancelUploadLoad(ILogin loginObj)
        {
            _ctsUpload.Cancel();
            _ctsUpload = new CancellationTokenSource();
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);
            agent.CancelUploadLoad();
        }

        public bool UploadComplete(ILogin loginObj, string transactionId)
        {
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);
            try
            {
                string status = agent.UploadComplete(transactionId);
                // Exact, case-sensitive comparison: "COMPLETE" gives true, while "Complete", any
                // other status or null gives false. Agent exceptions reach the caller unchanged.
                return (status == "COMPLETE");
            }
            catch (Exception)
            {                
                throw;
            }
        }

        public TransactionStatus GetTransactionStatus(ILogin loginObj, string transactionId)
        {
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            string response = agent.GetTransactionStatus(transactionId);

            TransactionStatus returnValue;
            // Matches the agent's string to a member name, ignoring case. Enum.TryParse also
            // accepts numeric strings, so a response such as "3" succeeds even when no member has
            // that value.
            if (Enum.TryParse<TransactionStatus>(response, true, out returnValue))
            {
                return returnValue;
            }
            // A response that matches no member name or number becomes the message of a plain
            // Exception, so callers see the raw agent text.
            throw new Exception(response);
        }

        /// <summary>
        /// Runs the five fetches concurrently, waits for all of them, then builds the device list.
        /// Only devices returned by the transaction fetch appear; the other four results are looked
        /// up by device Id.
        /// </summary>
        public IEnumerable<IDevice> GetTransaction(ILogin loginObj, string transactionId, IEnumerable<string> deviceIds)
        {
            // The event is process-wide: while this call runs, any task exception never observed
            // anywhere is marked observed by this handler. The finally block removes it whether
            // the call returns or throws.
            EventHandler<UnobservedTaskExceptionEventArgs> unobservedHandler =
                delegate(object sender, UnobservedTaskExceptionEventArgs e)
                {
                    e.SetObserved();
                };
            TaskScheduler.UnobservedTaskException += unobservedHandler;

            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            try
            {
                // Sized by NumOfTasks and filled by TaskName index, one slot per fetch.
                Task[] tasks = new Task[(int)TaskName.NumOfTasks];

                // Each fetch writes its result into a captured local through an out parameter. The
                // locals are read only after Task.WaitAll, which makes those writes visible to
                // this thread.
                IEnumerable<ITransactionDeviceData> deviceData = null;

                // Only StartNew checks the token: if it is already cancelled the task never runs,
                // but once running the fetch is not interrupted by it.
                tasks[(int)TaskName.TransactionData] =
                    Task.Factory.StartNew(() =>
                    {
                        GetTransactionData(agent, transactionId, deviceIds, out deviceData);
                    }, _ctsDownload.Token);

                IDictionary<string, IHardwareDeviceData> devicesHW = null;
                IDictionary<string, IHardwareEoxInfo> hwEoXInfo = null;

                tasks[(int)TaskName.HardwareData] =
                    Task.Factory.StartNew(() =>
                    {
                        GetHardwareData(agent, transactionId, deviceIds, out devicesHW, out hwEoXInfo);
                    }, _ctsDownload.Token);

                IDictionary<string, IEnumerable<IFNDeviceData>> devicesFN = null;
                IDictionary<string, IFNInfo> fnInfo = null;

                tasks[(int)TaskName.FNData] =
                    Task.Factory.StartNew(() =>
                    {
                        GetFNData(agent, transactionId, deviceIds, out devicesFN, out fnInfo);
                    }, _ctsDownload.Token);

                IDictionary<string, IEnumerable<ISoftwareDeviceData>> devicesSW = null;
                IDictionary<string, ISoftwareEoxInfo> swEoXInfo = null;

                tasks[(int)TaskName.SoftwareData] =
                    Task.Factory.StartNew(() =>
                    {
                        GetSoftwareData(agent, transactionId, deviceIds, out devicesSW, out swEoXInfo);
                    }, _ctsDownload.Token);

                IDictionary<string, IEnumerable<IPsirtDeviceData>> devicesPsirt = null;
                IDictionary<string, IPsirtInfo> psirtsInfo = null;

                tasks[(int)TaskName.PsirtData] =
                    Task.Factory.StartNew(() =>
                    {
                        GetPsirtData(agent, transactionId, deviceIds, out devicesPsirt, out psirtsInfo);
                    }, _ctsDownload.Token);

                try
                {
                    // WaitAll returns only after every task has finished; any faulted or cancelled
                    // task makes it throw one AggregateException that holds all of their
                    // exceptions.
                    Task.WaitAll(tasks);
                }
                catch (AggregateException ex)
                {
                    // Flatten merges nested AggregateExceptions into one level, so callers see
                    // each inner fetch exception directly.
                    throw ex.Flatten();
                }
                catch (TaskCanceledException tcEx)
                {
                    throw tcEx;
                }

                // Process info
                List<IDevice> processedDeviceLst = new List<IDevice>();

                // deviceData decides which devices are returned: a device found only in the
                // hardware, software, FN or Psirt results is ignored.
                foreach (ITransactionDeviceData device in deviceData)
                {
                    Device d = CreateDevice(device);

                    SetDeviceInfo(devicesHW, hwEoXInfo, devicesFN, devicesSW, swEoXInfo, devicesPsirt, d);

                    processedDeviceLst.Add(d);
                }

                return processedDeviceLst;
            }
            finally
            {
                // Unhooks the handler added at the start so it does not keep marking exceptions
                // after this call.
                TaskScheduler.UnobservedTaskException -= unobservedHandler;
            }
        }

        /// <summary>
        /// Attaches per-device data by d.Id. Each of the four lookups is optional, so a device
        /// missing from a dictionary keeps that property at its default.
        /// </summary>
        private static void SetDeviceInfo(IDictionary<string, IHardwareDeviceData> devicesHW, IDictionary<string, IHardwareEoxInfo> hwEoXInfo, IDictionary<string, IEnumerable<IFNDeviceData>> devicesFN, IDictionary<string, IEnumerable<ISoftwareDeviceData>> devicesSW, IDictionary<string, ISoftwareEoxInfo> swEoXInfo, IDictionary<string, IEnumerable<IPsirtDeviceData>> devicesPsirt, Device d)
        {
            if (devicesFN.ContainsKey(d.Id))
            {
                // ToList then ConvertAll builds a fresh list of FNDevice objects, copying only Id,
                // MatchConfidence and MatchReason.
                d.FN = devicesFN[d.Id].ToList().ConvertAll<IFNDevice>(i => new FNDevice
                {
                    Id = i.Id,
                    MatchConfidence = i.MatchConfidence,
                    MatchReason = i.MatchReason
                });
            }

            if (devicesSW.ContainsKey(d.Id))
            {
                SetSoftwareData(devicesSW, swEoXInfo, d);
            }

            if (devicesHW.ContainsKey(d.Id))
            {
                SetHardwareInfo(devicesHW, hwEoXInfo, d);
            }

            if (devicesPsirt.ContainsKey(d.Id))
            {
                // Same three-field copy as the FN list, into PsirtDevice objects.
                d.Psirt = devicesPsirt[d.Id].ToList().ConvertAll<IPsirtDevice>(i => new PsirtDevice
                {
                    Id = i.Id,
                    MatchConfidence = i.MatchConfidence,
                    MatchReason = i.MatchReason
                });
            }
        }

        /// <summary>
        /// Pairs HWEoXId and ProductId by position: with HWEoXId [A, B] and ProductId [P1, P2] the
        /// device gets {A, P1} and {B, P2}. ProductId must have at least as many entries as
        /// HWEoXId.
        /// </summary>
        private static void SetHardwareInfo(IDictionary<string, IHardwareDeviceData> devicesHW, IDictionary<string, IHardwareEoxInfo> hwEoXInfo, Device d)
        {
            IHardwareDeviceData hwDev = devicesHW[d.Id];
            string[] ids = hwDev.HWEoXId.ToArray();
            string[] prodIds = hwDev.ProductId.ToArray();
            
            List<HardwareDevice> hwDevList = new List<HardwareDevice>();
            
            for (int i = 0; i < ids.Length; i++)
            {
                hwDevList.Add(new HardwareDevice 
                {
                    HWEoXId = ids[i],
                    ProductId = prodIds[i]
                });
            }
            d.Hardware = hwDevList;

            IHardwareEoxInfo hwInfo;
            // The device's own EoX ids select its bulletin (hwEoXInfo holds every device's bulletins).
            foreach (string id in ids)
            {
                // There is no break here, unlike SetSoftwareData, so every matching id overwrites
                // HardwareInfo and the last id with a bulletin wins: with ids [A, B] both found,
                // B's data is kept. If none match, HardwareInfo stays unset.
                if (hwEoXInfo.TryGetValue(id, out hwInfo))
                {
                    // MigrationPId drops null entries and projects the rest with deferred LINQ, so
                    // the projection runs again each time the result is enumerated and reads
                    // hwInfo.MigrationPId at that moment.
                    d.HardwareInfo = new HardwareInfo
                    {
                        EndOfLifeExternalAnnouncement = hwInfo.EndOfLifeExternalAnnouncement,
                        EndOfRoutineFailureAnalysis = hwInfo.EndOfRoutineFailureAnalysis,
                        EndOfSale = hwInfo.EndOfSale,
                        EndOfServiceContractRenewal = hwInfo.EndOfServiceContractRenewal,
                        EndOfSoftwareMaintenanceReleases = hwInfo.EndOfSoftwareMaintenanceReleases,
                        EndOfSupport = hwInfo.EndOfSupport,
                        Id = hwInfo.Id,
                        Name = hwInfo.Name,
                        Number = hwInfo.Number,
                        PID = hwInfo.PID,
                        Url = hwInfo.Url, 
                        MigrationPId = hwInfo.MigrationPId.Where(it => it != null).Select(it => new HardwareEoxMigrationInfo
                        {
                            PAICode = it.PAICode,
                            PAIDesc = it.PAIDesc,
                            PAIText = it.PAIText,
                            PID = it.PID,
                            ProductDataUrl = it.ProductDataUrl,
                            ProductModel = it.ProductModel,
                            ProductPageUrl = it.ProductPageUrl,
                            ProductPaperUrl = it.ProductPaperUrl,
                            ProductSeries = it.ProductSeries,
                            PromotionText = it.PromotionText,
                            PromotionUrl = it.PromotionUrl
                        })
                    };
                }
            }
        }

        /// <summary>
        /// Copies every software entry into d.Software, then sets d.SoftwareInfo from the first
        /// entry whose SWEoXId has a bulletin in swEoXInfo.
        /// </summary>
        private static void SetSoftwareData(IDictionary<string, IEnumerable<ISoftwareDeviceData>> devicesSW, IDictionary<string, ISoftwareEoxInfo> swEoXInfo, Device d)
        {
            d.Software = devicesSW[d.Id].ToList().ConvertAll<ISoftwareDevice>(i => new SoftwareDevice
            {
                SWEoXId = i.SWEoXId,
                Type = i.Type,
                Version = i.Version
            });

            ISoftwareEoxInfo softwareInfo;
            foreach (ISoftwareDevice softwareDeviceInfo in d.Software)
            {
                if (swEoXInfo.TryGetValue(softwareDeviceInfo.SWEoXId, out softwareInfo))
                {
                    d.SoftwareInfo = new SoftwareInfo
                    {
                        Id = softwareInfo.Id,
                        Number = softwareInfo.Number,
                        Url = softwareInfo.Url,
                        EndofLife = softwareInfo.EndofLife,
                        EndofSale = softwareInfo.EndofSale,
                        EndofEngineering = softwareInfo.EndofEngineering
                    };
                    // Stops at the first match: with entries X then Y both in swEoXInfo, X's
                    // bulletin is kept. If nothing matches, SoftwareInfo stays unset.
                    break;
                }
            }
        }

        /// <summary>
        /// Copies a module tree recursively: each module's children pass through this same method,
        /// so the nesting depth is kept.
        /// </summary>
        private static List<Module> CreateModule(IEnumerable<DTO.IModule> modules)
        {
            List<Module> mods = new List<Module>();
            // A null input gives null, not an empty list, so a leaf whose Modules is null keeps
            // null children; an empty input gives an empty list.
            if (modules == null)
            {
                return null;
            }

            foreach (DTO.IModule mod in modules)
            {
                Module currModule = CreateModuleInternal(mod);

                currModule.Modules = CreateModule(mod.Modules);

                mods.Add(currModule);
            }

            return mods;
        }

        /// <summary>
        /// Copies one module's own fields but not its children, which CreateModule fills in
        /// afterwards. Needs mo.Contruct to be set, since its members are read directly.
        /// </summary>
        private static Module CreateModuleInternal(DTO.IModule mo)
        {
            Module currModule = new Module()
            {
                Contruct = new Contract
                {
                    Number = mo.Contruct.Number,
                    Status = mo.Contruct.Status,
                    StartDate = mo.Contruct.StartDate,
                    EndDate = mo.Contruct.EndDate,
                    ShipDate = mo.Contruct.ShipDate,
                    ServiceLevel = mo.Contruct.ServiceLevel
                },
                ProductFamilyName = mo.ProductFamilyName,
                SerialNoConfidenceLevel = mo.SerialNoConfidenceLevel,
                SerialNumber = mo.SerialNumber,
                SnmpName = mo.SnmpName,
                ProductID = mo.ProductID
            };

            return currModule;
        }

        /// <summary>
        /// Builds the base Device from a transaction record, including its full module tree.
        /// </summary>
        private static Device CreateDevice(ITransactionDeviceData device)
        {
            Device d = new Device()
            {
                Id = device.Id,
                Url = device.Url,
                CatalogNumber = device.CatalogNumber,
                ProductTypeName = device.ProductTypeName,
                SerialNumber = device.SerialNumber,
                SerialNoConfidenceLevel = device.SerialNoConfidenceLevel,
                Modules = CreateModule(device.Modules)
            };

            // ProductFamily is copied only when present; otherwise d.ProductFamily keeps its
            // default.
            if (device.ProductFamily != null)
            {
                d.ProductFamily = new ProductFamily
                {
                    Name = device.ProductFamily.Name,
                    Number = device.ProductFamily.Number
                };
            }
            return d;
        }

        /// <summary>
        /// Each of these protected virtual wrappers forwards one fetch to the agent, so a subclass
        /// can replace the data source. GetTransaction calls all five on parallel tasks, so an
        /// override runs at the same time as the other four.
        /// </summary>
        protected virtual void GetTransactionData(IServiceAgent.IServiceAgent agent, string transactionId, IEnumerable<string> deviceIds, out IEnumerable<ITransactionDeviceData> devicesData)
        {
            agent.GetTransactionData(transactionId, deviceIds, out devicesData);
        }

        /// <summary>
        /// Returns per-device hardware entries keyed by device Id and EoX bulletins keyed by
        /// HWEoXId, which is how SetHardwareInfo looks them up.
        /// </summary>
        protected virtual void GetHardwareData(IServiceAgent.IServiceAgent agent, string transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IHardwareDeviceData> devicesHW, out IDictionary<string, IHardwareEoxInfo> hwEoXInfo)
        {
            agent.GetHardwareData(transactionId, deviceIds, out devicesHW, out hwEoXInfo);
        }

        protected virtual void GetFNData(IServiceAgent.IServiceAgent agent, string transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IEnumerable<IFNDeviceData>> devicesFN, out IDictionary<string, IFNInfo> fnInfo)
        {
            agent.GetFNData(transactionId, deviceIds, out devicesFN, out fnInfo);
        }

        /// <summary>
        /// Software entries keyed by device Id and bulletins keyed by SWEoXId, matching the lookups
        /// in SetSoftwareData.
        /// </summary>
        protected virtual void GetSoftwareData(IServiceAgent.IServiceAgent agent, string transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IEnumerable<ISoftwareDeviceData>> devicesSW, out IDictionary<string, ISoftwareEoxInfo> swEoXInfo)
        {
            agent.GetSoftwareData(transactionId, deviceIds, out devicesSW, out swEoXInfo);
        }

        protected virtual void GetPsirtData(IServiceAgent.IServiceAgent agent, string transactionId, IEnumerable<string> deviceIds, out IDictionary<string, IEnumerable<IPsirtDeviceData>> devicesPsirt, out IDictionary<string, IPsirtInfo> psirtsInfo)
        {
            agent.GetPsirtData(transactionId, deviceIds, out devicesPsirt, out psirtsInfo);
        }

        public IEnumerable<ISearchCustomerInfo> FindCustomers(ILogin loginObj, ISearchCustomerInfo searchInfo)
        {
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            // Only the query fields are copied; AddressLine2, AddressLine3, CustomerTheatre and
            // the market fields appear only on the results.
            ISearchInfo raw = new SearchInfo
            {
                AddressLine1 = searchInfo.AddressLine1,
                City = searchInfo.City,
                Country = searchInfo.Country,
                County = searchInfo.County,
                Name = searchInfo.Name,
                PostalCode = searchInfo.PostalCode,
                State = searchInfo.State
            };

            IEnumerable<Entities.ISearchInfo> response = agent.FindCustomers(raw);

            // A null agent response is returned as null rather than as an empty sequence.
            if (response == null)
            {
                return null;
            }

            List<ISearchCustomerInfo> value = new List<ISearchCustomerInfo>();
            foreach (Entities.ISearchInfo info in response)
            {
                value.Add(new SearchCustomerInfo
                {
                    AddressLine1 = info.AddressLine1,
                    AddressLine2 = info.AddressLine2,
                    AddressLine3 = info.AddressLine3,
                    City = info.City,
                    Country = info.Country,
                    County = info.County,
                    CustomerTheatre = info.CustomerTheatre,
                    MarketSegment = info.MarketSegment,
                    Name=info.Name,
                    PostalCode = info.PostalCode,
                    State = info.State,
                    VerticalMarket = info.VerticalMarket
                });
            }

            return value;
        }

        /// <summary>
        /// Builds the agent's registration request from the caller's info and returns the agent's
        /// string result unchanged.
        /// </summary>
        public string RegisterCustomer(ILogin loginObj, IRegisterInfoObj info)
        {
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            List<EndUserContact> contactLst = new List<EndUserContact>();
            PartnerType type;
            foreach (DTO.UserContact contact in info.Contacts)
            {
                // GetContactType turns the contact's type string into a PartnerType.
                type = GetContactType(contact);

                contactLst.Add(new EndUserContact
                {
                    ContactType = type,
                    Email = contact.Email,
                    FirstName = contact.FirstName,
                    Id = contact.Id,
                    IdType = contact.IdType,
                    IsPrimary = contact.IsPrimary,
                    LastName = contact.LastName,
                    RoleName = contact.RoleName
                });
            }

            // Only the country and state names are sent; the country and state codes and
            // CustomerTheater are set to empty strings.
            IRegistrationInfo regInfo = new RegistrationInfo
            {
                Address = new AddressInfo
                {
                    CountryCode = String.Empty,
                    CountryName = info.CountryName,
                    StateCode = String.Empty,
                    StateName = info.StateName
                },
                UserInfo = new EndUserInfo
                {
                    Classification = new EndUserClassification
                    {
                        Code = info.UserClassificationCode,
                        Name = info.UserClassificationName
                    },
                    Contacts = contactLst,
                    CustomerTheater = String.Empty,
                    EnableEmailNotification = info.EnableEmailNotification,
                    Name = info.Name
                }
            };

            return agent.RegisterCustomer(regInfo);
        }

        private static PartnerType GetContactType(UserContact contact)
        {
            // Any ContactType other than the exact strings "Partner" or "Customer", including
            // null, maps to Partner.
            PartnerType type = PartnerType.Partner;
            if (contact.ContactType == "Partner")
            {
                type = PartnerType.Partner;
            }
            else if (contact.ContactType == "Customer")
            {
                type = PartnerType.Customer;
            }
            return type;
        }

        /// <summary>
        /// Forwards the registration id to the agent and returns its answer unchanged.
        /// </summary>
        public bool IsUserAuthorizedByNetAuth(ILogin loginObj, string regId)
        {
            IServiceAgent.IServiceAgent agent = GetServiceAgent(loginObj);

            return agent.IsUserAuthorizedByNetAuth(regId);
        }

        #endregion

        /// <summary>
        /// Get Service Agent object
        /// </summary>
        /// <returns>IServiceAgent object</returns>
        private IServiceAgent.IServiceAgent GetServiceAgent(ILogin loginObj)
        {
            IServiceAgent.IServiceAgent loginInfo = null;
            // Module and class names come from the CDSConfiguration singleton, so every public
            // method asks for the same configured agent type.
            CDSConfiguration.ModuleConfig agent = CDSConfiguration.Instance.ServiceAgent;
            try
            {
                // The creator is asked for an agent on every call. A non-null agent gets the
                // caller's Username, Password and Proxy, so loginObj must be non-null then. A null
                // agent is returned as is, with no credentials set.
                loginInfo = ServiceAgentCreator.CreateCDSServiceAgent(agent.Module, agent.Class);

                if (loginInfo != null)
                {
                    loginInfo.SetCredentials(loginObj.Username, loginObj.Password, loginObj.Proxy);
                }
            }
            catch (Exception)
            {                
                throw;
            }

            return loginInfo;
        }
    }
}

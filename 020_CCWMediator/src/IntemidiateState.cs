/*
 * Carries the state of the upload flow: input parameters, the product line generator, error
 * details and replacement candidates. Assigning Generator triggers a pass that tags NRE device
 * indexes as CCW, CCO or PARTIAL in a dictionary. It first uses the sync keys in the generator's
 * translated responses, then walks each root device of the input's device list and its physical
 * sons. InputParam must therefore be set before Generator. Callers read the result through the
 * indexer and the Is* helpers, and the generator-derived lists return null while no generator is
 * set.
 */
using System;
using Solbetia.CiscoCORE.Translator.Contracts;
using System.Collections.Generic;
using nreApi = NreAPI;
using elterixApi = ElterixAPI;
using ElterixAPI;
using NreAPI;
using BeldeTia.Contract;
using BeldeTia;
using ConfigItem = BeldeTia.ConfigItem;

namespace CCWMediator
{
    /// <summary>
    /// Intemidiate during the UploadService flow
    /// UploadServiceInputParam - is the input
    /// ProductLine - is the output that we process
    /// </summary>
    public class IntemidiateState
    {
        private UploadServiceInputParam inputParam;
        private ProductLineGenrator generator;
        /// <summary>
        /// Keyed by NRE device index. Only tagged indexes are stored, and an absent key reads as
        /// NONE.
        /// </summary>
        private Dictionary<int, UploadEntityState> entitiesUploadStatus = new Dictionary<int, UploadEntityState>();

        public CommunicationError VCSCommunicationError { get; set; }

        public string ErrorMessage { get; set; }

        public int ErrorCode { get; set; }


        public Tuple<List<ConfigItem[]>, Dictionary<IEnumerable<ConfigItem>, RFOptimizerResponse>> RFReplacmentCandiates { get; set; }
        public IEnumerable<ConfigItem> ReplacedList { get; set; }

        public ProductLineGenrator Generator
        {
            get { return generator; }
            set
            {
                generator = value;
                // Recomputes the tags from Generator.ResposeList and inputParam.DeviceList. Tags
                // already present are kept, because both passes only write over NONE, apart from
                // the PARTIAL downgrade of a root.
                UpdateSupportedCCWUpload();
            }
        }

        public UploadServiceInputParam InputParam
        {
            get { return inputParam; }
            set { inputParam = value; }
        }

        public bool UploadedCouldBeContinuied
        {
            // Continuing needs both objects present and a generator that reported no error
            // message; an empty message counts as no error.
            get { return (Generator != null && InputParam != null && string.IsNullOrEmpty(Generator.ErrorMessage)); }
        }

        /// <summary>
        /// List of CORETranslatorResponse generated be the UploadService
        /// </summary>
        public LinkedList<CORETranslatorResponse> ResposeList
        {
            get { return Generator == null? null : Generator.ResposeList;  }
        }

        /// <summary>
        /// IEnumerable NRE Indexes
        /// </summary>
        public List<int> FailedDevicesNreIndexes
        {
            get
            {
                return Generator == null? null : Generator.UnSupportedDvcIndex;
            }
        }

        /// <summary>
        /// IEnumerable devices that are invaldi due to missign parent devices
        /// </summary>
        public List<int> NonValidList
        {
            get
            {
                return Generator == null ? null : Generator.nonValid;
            }
        }

        /// <summary>
        /// Updating for each entity its upload status in order to know what entities were 
        /// replaced by CCW or are only visible on CCO
        /// </summary>
        private void UpdateSupportedCCWUpload()
        {
            // First pass tags as CCW every entity named in an item's sync keys, including the keys
            // of its service and subscription sub-items. It runs before the device walk, so the
            // walk sees these tags as already decided.
            foreach(CORETranslatorResponse translated in Generator.ResposeList)
            {
                if (translated.Items == null)
                    continue;

                foreach(ConfigCoreItem configCoreItem in translated.Items)
                {
                    UpdateEntitiesUploadStatusForSyncKeyes(configCoreItem.SyncKeys);

                    if (configCoreItem.ServiceItem != null)
                        UpdateEntitiesUploadStatusForSyncKeyes(configCoreItem.ServiceItem.SyncKeys);

                    if (configCoreItem.SubscriptionItem != null)
                        UpdateEntitiesUploadStatusForSyncKeyes(configCoreItem.SubscriptionItem.SyncKeys);
                }
            }

            // Second pass settles every device still untagged, starting from each root so that
            // sons can be judged against their root's tag.
            foreach(nreApi.Device rootDevice in inputParam.DeviceList)
            {
                UpdateEntitiesUploadStatus(rootDevice, rootDevice);
            }
        }

        private void UpdateEntitiesUploadStatusForSyncKeyes(LinkedList<string> SyncKeys)
        {
            if (SyncKeys == null)
                return;

            foreach(string syncKey in SyncKeys)
            {
                // Each sync key is parsed as an integer device id and resolved to a device, and
                // that device's NRE index is tagged. Indexes that are already tagged keep their
                // state, so the first writer wins.
                int nreIndex = nreApi.Device.GetDevice(Convert.ToInt32(syncKey)).Index;
                if (this[nreIndex] != UploadEntityState.NONE)
                    continue;

                this[nreIndex] = UploadEntityState.CCW;
            }
        }

        private void UpdateEntitiesUploadStatus(nreApi.Device device, nreApi.Device rootDevice)
        {
            // Only untagged devices are decided here, but the recursion into sons runs either way.
            if (this[device.Index] == UploadEntityState.NONE)
            {
                // An included device becomes CCW when its root is CCW or PARTIAL, otherwise CCO.
                // The root is visited first, so an included root not tagged by sync keys becomes
                // CCO, and so do its included sons.
                if (device.IsIncluded())
                {
                    // NRE device included in the CCW upload - this was translated by CCW and should be marked as CCW
                    if (IsCCW(rootDevice.Index) || IsPartial(rootDevice.Index))
                        this[device.Index] = UploadEntityState.CCW;
                    else
                        this[device.Index] = UploadEntityState.CCO;
                }
                else
                {
                    // NRE device was not included in the CCW upload - this was translated by Core and should be marked as CCO
                    this[device.Index] = UploadEntityState.CCO;

                    // An excluded son downgrades a CCW root to PARTIAL. Example: the root is
                    // tagged CCW by sync keys and its first son is not included, so the son
                    // becomes CCO and the root PARTIAL. Included sons visited later still get CCW,
                    // because IsPartial on the root holds.
                    if (device != rootDevice && this[rootDevice.Index] != UploadEntityState.NONE && this[rootDevice.Index] == UploadEntityState.CCW)
                        this[rootDevice.Index] = UploadEntityState.PARTIAL;
                }
            }

            Collection sons = device.GetPhysicalSons(true);
            if (sons == null)
                return;

            // Depth-first recursion keeps passing the same root, so every descendant is compared
            // against the top-level device.
            foreach (nreApi.Device cur in sons)
                UpdateEntitiesUploadStatus(cur, rootDevice);
        }

        /// <summary>
        /// Status Reffered by NRE.Index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public UploadEntityState this[int index]
        {
            get
            {
                // Unknown indexes read as NONE without being added to the dictionary.
                UploadEntityState result = UploadEntityState.NONE;
                if (entitiesUploadStatus.ContainsKey(index))
                    result = entitiesUploadStatus[index];

                return result;
            }

            set
            {
                // The setter adds or overwrites, so assigning twice keeps only the last value.
                if (entitiesUploadStatus.ContainsKey(index))
                    entitiesUploadStatus[index] = value;
                else
                    entitiesUploadStatus.Add(index, value);
            }
        }

        /// <summary>
        /// All four helpers go through the indexer, so an untagged index answers false to each of
        /// them.
        /// </summary>
        public bool IsCCW(int index) { return this[index] == UploadEntityState.CCW; }
        public bool IsCCO(int index) { return this[index] == UploadEntityState.CCO; }
        public bool IsPartial(int index) { return this[index] == UploadEntityState.PARTIAL; }
        public bool IsSkip(int index) { return this[index] == UploadEntityState.SKIP; }
    }
}

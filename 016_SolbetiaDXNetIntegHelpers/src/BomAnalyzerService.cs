/*
 * Turns a device list into BOM Analyzer results. GetBomAnalyzerData builds a JSON request from the
 * devices and sends it to the hub on a background task while a progress window polls for cancel.
 * It then maps the JSON reply into summary data, a device tree and an optional Excel file.
 * GetAndVerifyParams produces the country name, user name and account id that match
 * GetBomAnalyzerData's parameters, and returns false when they cannot be used. Each tree item
 * collects its per-module details through the private GetBomAnalyzerData overload,
 * SetBomAnalyzerData and ShouldSplitJunk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using DxAPI;
using Newtonsoft.Json;

using CommonDTO.BOMAnalyzer;

using BribeTia;

using BeldeTia.Contract;

using JalreTix;

using Solbetia.DX.Net.Integ.Helpers;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Model.BomAnalyzer;
using Solbetia.WpfControls.Utils;
using System.Threading;
using Solbetia.WpfControls;
using System.Windows.Forms;

using GUIAdapter;
using System.Threading.Tasks;

using Solbetia.DXHubDAL;
using static Solbetia.WpfControls.ReplaceMatrixBridge;

using Application = DxAPI.Application;

namespace Solbetia.DX.Net.Integ.Helpers
{
    public partial class BomAnalyzerService
    {
        /// <summary>
        /// Module names as they appear as keys in the reply's detailed results; TranslateBaTypes
        /// compares them ordinally and case-sensitively.
        /// </summary>
        private static readonly string EoxName = "EOX";
        private static readonly string VipName = "VIP";
		private static readonly string CiscoOneName = "Cisco ONE";
        private static readonly string AlternatesName = "Alternates";
        private static readonly string DnaName = "DNA";
        private static readonly string ServiceModuleName = "ServiceModule";
        private static readonly string ServicesName = "Services";
        private static readonly string PromotionsName = "Promotions";
        /// <summary>
        /// Keys whose value AddItemInternal records as the module's AlternateSku.
        /// </summary>
        private const string KeyAlternateSku = "Alternate SKU";
        private const string KeyMigrationProduct = "Migration Product";

        /// <summary>
        /// Generate BOM Analyzer data from Device List using Cisco SW Web-Service
        /// </summary>
        ///
        /// <param name="deviceList"> device list</param>
        /// <param name="bUseDeepHerarchy"> bool to indicate that structure will be with a deep hierarchy or not </param>

        /// <returns> BomAnalyzerData object </returns>
        public static BomAnalyzerData GetBomAnalyzerData(IEnumerable<IBaseDevice> deviceList, List<DevInfo> hierarchicalData, bool bUseDeepHerarchy, string defaultCountryName, string username, string SfdcAccount)
        {
            // A null or empty list returns null before any credential prompt or network call.
            if (deviceList == null || !deviceList.Any())
                return null;

            // Without hub credentials the license window opens and null is returned, so no request
            // is sent.
            if (!HubDAL.GetInstance().HasCredentials())
            {
                 BomAnalyzerBridge.InvokeBomAnalyzerLicenseWindow("BOM Analyzer");
                 return null;
            }

            // Process-wide setting: every HTTPS connection made through ServicePointManager is
            // accepted only when no SSL policy errors are reported.
            ServicePointManager.ServerCertificateValidationCallback = ((x, y, z, errors) => errors == SslPolicyErrors.None);

            // A null module list ends the run; the list is sent unchanged as the request's
            // Modules.
            var supportedModules = HubDAL.GetInstance().GetSupportedAnalyzerModules();
            if (supportedModules == null)
                return null;

            // Deep mode can yield several items per device (each is cast to DeviceData); flat mode
            // yields exactly one item per device.
            List<BOMItem> bomItems = bUseDeepHerarchy ? deviceList.SelectMany(device => BomAnalyzerService.GetBomItemsFromNodeHerarchical(device as DeviceData)).ToList<BOMItem>() : deviceList.Select<IBaseDevice, BOMItem>(device => BomAnalyzerService.GetBomItemFromDevice(device)).ToList<BOMItem>();

            ElterixLogger.Instance?.DefaultLogger?.WriteInfo($"bomItems.Count = {bomItems.Count}");

            BOMAnalyzerParameters bOMAnalyzerParameters = new BOMAnalyzerParameters()
            {
                BOMItems = bomItems,
                SfdcAccountId = SfdcAccount,
                Country = defaultCountryName,
            };

            // Extra parameters travel as strings: a fixed country group, plus the price list id
            // and currency code read from the application.
            bOMAnalyzerParameters.ExtraParameters = new Dictionary<string, string>();
            bOMAnalyzerParameters.ExtraParameters.Add("SelectedCountryGroup", "Global");
            bOMAnalyzerParameters.ExtraParameters.Add("PriceListID", Application.GetPricelistId(88).ToString());
            bOMAnalyzerParameters.ExtraParameters.Add("CurrencyCode", Application.GetCurrency(88));

            BOMAnalyzerInput bOMAnalyzerInput = new BOMAnalyzerInput()
            {
                Modules = supportedModules,
                ApplicationName = "DesignXpert",
                Parameters = bOMAnalyzerParameters,
                IsAnonymous = false,
                UserId = 1000,
                CustomerId = 0,
                CCO_ID = username
            };

            // Serialized once; the same indented JSON is logged and sent as the request body.
            string reqString = Newtonsoft.Json.JsonConvert.SerializeObject(bOMAnalyzerInput, Newtonsoft.Json.Formatting.Indented);
            var logger = ElterixLogger.Instance.GetLogger("BOMAnalyzerLogger");
            logger?.WriteError("BOMAnalyzer request: "+reqString);

            string resultString = null;

            // Chosen before the task starts; both hub calls return a JSON string that is later
            // parsed as BOMAnalyzerFileResult.
            bool bFileIsSupported = Solbetia.DXHubDAL.HubDAL.GetInstance().SupportExecuteBomAnalyzerFileResult(Application.ActiveApplication.RunTimeID);

            // The progress window must exist before the loop calls ProgressCallbackMethod, and
            // Destroy closes it after the loop.
            Adapter.Init("BOM Analyzer", "Sending Data to BOM Analyzer Server...");

            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            // The hub call runs on a thread-pool task so this thread can keep polling; the lambda
            // also stores its result in resultString, which is read after the loop.
            var postReqests = Task.Factory.StartNew<string>(()=>  
            {
                return resultString = bFileIsSupported ?
                    HubDAL.GetInstance().ExecuteBomAnalyzerFileResult(reqString) :
                    HubDAL.GetInstance().ExecuteBOMAnalyzer(reqString); 

            }, cancellationTokenSource.Token); 

            // Polls every 500 ms. ProgressCallbackMethod sets bCancelled when the user cancels,
            // and the loop also ends once the task completes, is cancelled or faults.
            bool bCancelled = false;
            do
            {
                Thread.Sleep(500);
                Adapter.ProgressCallbackMethod("Sending Data to BOM Analyzer Server...", ref bCancelled);

                if(bCancelled)
                {
                    try
                    {
                        // Exceptions from Cancel are ignored and the loop is left at once; the
                        // task is not awaited afterwards.
                        cancellationTokenSource.Cancel();
                    }
                    catch
                    {
                    }
                    break;
                }
            }
            while (!postReqests.IsCompleted && !postReqests.IsCanceled && !postReqests.IsFaulted);

            // Reached on both ways out of the loop, so the window is always closed before any
            // message box appears.
            Adapter.Destroy();

            // An empty result covers failure, fault and user cancel alike; the warning is shown
            // only when the user did not cancel.
            if (string.IsNullOrEmpty(resultString))
            {
                if(!bCancelled)
                {
                    MessageBox.Show(Resource.IDS_BOM_ANALYZER_FAILURE_ERROR, Resource.IDS_BOM_ANALYZER_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return null;
            }

            logger?.WriteError("BOMAnalyzer result: " + resultString);

            // A null from the deserializer, for example a reply of JSON null, ends with null.
            BOMAnalyzerFileResult res = Newtonsoft.Json.JsonConvert.DeserializeObject<BOMAnalyzerFileResult>(resultString);
            if(res == null) return null;

            // An unsuccessful reply stops processing only when it carries an error message; with
            // an empty message, processing continues on whatever the reply holds.
            if (!res.Success)
            {
                if (!String.IsNullOrEmpty(res.ErrorMessage))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(Resource.IDS_BOM_ANALYZER_RESULT_FAILIURE + res.ErrorMessage);
                    // An expired-license message reopens the license window instead of showing the
                    // generic warning.
                    if (res.ErrorMessage.Equals(Resource.IDS_LISENCE_EXPIRED))
                        BomAnalyzerBridge.InvokeBomAnalyzerLicenseWindow("BOM Analyzer");
                    else
                        MessageBox.Show(Resource.IDS_BOM_ANALYZER_FAILURE_ERROR, Resource.IDS_BOM_ANALYZER_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return null;
                }
            }

            // If any single module reports an unsupported price list, the whole result is
            // discarded.
            if (res.ModulesSucess != null && res.ModulesSucess.Any(mod => !String.IsNullOrEmpty(mod.ErrorMessage)
            && mod.ErrorMessage.Equals(Resource.IDS_PL_NOT_SUPPORTED)))
            {
                MessageBox.Show("Requested Cisco price list is not supported.", Resource.IDS_BOM_ANALYZER_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            // Without summary results nothing is returned, even if detailed results exist.
            if (null == res.SummaryResult) return null;

            // Each summary entry becomes one AnalyzerSummaryData holding one AnalyzerModule per
            // key/value pair; entries without Item or KeyValues are skipped.
            BomAnalyzerData data = new BomAnalyzerData { SummaryData = new List<AnalyzerSummaryData>() };
            foreach (ModuleSummaryResult dir in res.SummaryResult)
            {
                if (dir.Item == null || dir.Item.KeyValues == null )
                    continue;
                List<AnalyzerModule> modules = dir.Item.KeyValues.Select(keyVal => new AnalyzerModule(keyVal.Key, keyVal.Value)).ToList();
                AnalyzerSummaryData summaryData = new AnalyzerSummaryData(dir.ModuleName, modules);
                data.SummaryData.Add(summaryData);
            }

            // The project name is left unset when no project is active.
            var project = Application.ActiveApplication.ActiveProject;
            if (project != null)
                data.ProjectName = project.Name;

            // Without hierarchical data the caller gets only the summary: no tree, no device map
            // and no Excel file.
            if (hierarchicalData == null)
                return data;

            data.DevicesTree = new List<AnalyzerTreeItem>();

            // Deep mode: CreateReq numbers every node in pre-order from 1 and keys Devices by that
            // number. For example, parent A with children B and C, where B has child D, gives A=1,
            // B=2, D=3, C=4.
            if (bUseDeepHerarchy)
            {
                data.Devices = new Dictionary<long, AnalyzerDevice>();
                int index = 0;

                foreach (var info in hierarchicalData)
                {
                    // Top-level entries are flagged before their AnalyzerDevice copies IsParent;
                    // children keep their own flag.
                    info.IsParent = true;

                    var analyzerTreeItem = CreateReq(info, res, ref index, data.Devices);
                    if (data.DevicesTree == null)
                        data.DevicesTree = new List<AnalyzerTreeItem>();
                    data.DevicesTree.Add(analyzerTreeItem);
                }
            }
            else
            {
                // Flat mode: only top-level entries and their direct children enter the tree.
                // Devices is keyed by InstanceId, so an instance met twice shares one
                // AnalyzerDevice.
                data.Devices = new Dictionary<long, AnalyzerDevice>();

                foreach (var info in hierarchicalData)
                {
                    info.IsParent = true;

                    var deviceItemParent = CreateAnalyzerDevice(info, data.Devices);
                    var analyzerTreeItemParent = CreateAnalyzerTreeItem(info, deviceItemParent, res);

                    if (info.Children != null)
                    {
                        foreach (var child in info.Children)
                        {
                            var deviceItemChild = CreateAnalyzerDevice(child, data.Devices);
                            var analyzerTreeItemChild = CreateAnalyzerTreeItem(child, deviceItemChild, res);

                            analyzerTreeItemParent.ChildrenCollection.Add(analyzerTreeItemChild);
                        }
                    }

                    data.DevicesTree.Add(analyzerTreeItemParent);
                }
            }

            // FileContent is base64-encoded workbook bytes.
            if (!string.IsNullOrEmpty(res.FileContent))
            {
                string pathFull = Path.Combine(Path.GetTempPath(), "NFXTEMP", "BOM Analysis.xlsx");

                // If the default file exists and cannot be deleted, for example because it is open
                // elsewhere, numbered names are tried in turn (BOM Analysis1.xlsx, BOM
                // Analysis2.xlsx). Each existing file is deleted if possible, until a free name is
                // found.
                int i = 1;
                while (File.Exists(pathFull))
                {
                    try { File.Delete(pathFull); }
                    catch { }
                    if (!File.Exists(pathFull))
                        break;
                    pathFull = Path.Combine(Path.GetTempPath(), "NFXTEMP", $"BOM Analysis{i}.xlsx");
                    ++i;
                }

                try
                {
                    // Decode or write failures are only logged; ExcelFilePath then stays unset and
                    // the data is still returned.
                    File.WriteAllBytes(pathFull, Convert.FromBase64String(res.FileContent));
                    data.ExcelFilePath = pathFull;
                }
                catch (Exception e)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(e.ToString());
                }
            }

            return data;
        }

        /// <summary>
        /// Fills the outputs from the registration data, the project's end-customer country and an
        /// account id. It returns false after showing a warning when the user name or account is
        /// empty.
        /// </summary>
        public static bool GetAndVerifyParams(out string defaultCountryName, out string username, out string SfdcAccount)
        {
            // Stays "US" when there is no location set or no end-customer location; the first
            // end-customer location found wins.
            var defaultCountryCode = "US";
            var sfid = string.Empty;
            var pwd = string.Empty;
            var organization = string.Empty;
            defaultCountryName = string.Empty;
            username = string.Empty;
            LogonDataType logonDataType = LogonDataType.DXAPI_CCO_VALIDATION;
            int registerFlags = 0;
            bool isRegistered = false;

            UploadServices.GetRegisterParameters(ref sfid, ref pwd, ref username, ref organization, ref registerFlags, ref isRegistered, logonDataType);

            // getting end user country
            CCWLocationSet locationSet = ParamsExplorer.GetLocationSetForProject(Application.ActiveApplication.ActiveProject.GetProjectID());
            if (locationSet != null)
            {
                foreach (CCWLocation loc in locationSet.Locations)
                {
                    if (loc.LocationType.Equals(CCWLocationType.End_Customer))
                    {
                        defaultCountryCode = loc.CountryCode;
                        break;
                    }
                }
            }

            // The country code is converted to the name that GetBomAnalyzerData sends as Country.
            Application.GetCCWCountryName(defaultCountryCode, ref defaultCountryName);

            string internalSalesForceAccount = GetInternalSfAccount();
            // The account from GetInternalSfAccount takes precedence; the hub's details are used
            // only when that returns empty.
            SfdcAccount = !string.IsNullOrEmpty(internalSalesForceAccount) ? internalSalesForceAccount : HubDAL.GetInstance().GetSFDetails();

            // making sure CCO_ID and Registered_User_SFDC_Account_ID are not empty or null 
            return VerifyBomAnalyzerInput(username, SfdcAccount);
        }

        /// <summary>
        /// Treats string sequences as equal when they have the same length and pairwise equal
        /// strings (ordinal ==), and two nulls as equal. The hash uses only the first non-null
        /// element, so equal sequences always hash alike, and sequences sharing that element
        /// collide.
        /// </summary>
        private class StringEnumerableComparer : IEqualityComparer<IEnumerable<string>>
        {
            public bool Equals(IEnumerable<string> x, IEnumerable<string> y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                var xArr = x.ToArray();
                var yArr = y.ToArray();

                if (xArr.Length != yArr.Length)
                    return false;

                for (int i = 0; i < xArr.Length; i++)
                {
                    if (xArr[i] != yArr[i])
                        return false;
                }
                return true;
            }

            public int GetHashCode(IEnumerable<string> obj)
            {
                if (obj == null || obj.Any() == false)
                    return 0;

                string first = obj.FirstOrDefault<string>((each) => !ReferenceEquals(each, null));
                if (first == null)
                    return 0;
                else
                    return first.GetHashCode();
            }
        }

        /// <summary>
        /// Recursively records a device and all its components under GetKey's key. Each entry's
        /// quantity is multiplied by all its ancestors': called with 1 for a root of Quantity 2
        /// gives 2, a component of Quantity 3 gives 6, and its own component of Quantity 4 gives
        /// 24.
        /// </summary>
        private static void AddToDictionary(int parentQty, DeviceData data, Dictionary<IEnumerable<string>, List<Tuple<DeviceData, int>>> dict)
        {
            var key = GetKey(data);
            var qty = parentQty * data.Quantity;

            List<Tuple<DeviceData, int>> list = null;

            // One list is created per key, so devices with equal keys accumulate in the same list.
            if (!dict.TryGetValue(key, out list))
            {
                list = new List<Tuple<DeviceData, int>>();
                dict[key] = list;
            }

            list.Add(new Tuple<DeviceData, int>(data, qty));
            if (data.Components != null)
            {
                foreach (DeviceData child in data.Components)
                {
                    AddToDictionary(qty, child, dict);
                }
            }
        }

        private static string GetInternalSfAccount()
        {
            // Only a RunTimeID equal to "BT", ignoring case, gets a fixed account; any other value
            // returns empty so the caller falls back to the hub.
            string catalogName = Application.ActiveApplication.RunTimeID;
            if (catalogName.ToUpper().Equals("BT"))
                return "12346789"; //Dummy sales force number registered so customer are not asked password
            return string.Empty;
        }

        private static AnalyzerTreeItem CreateAnalyzerTreeItem(DevInfo info, AnalyzerDevice device, BOMAnalyzerResult result)
        {
            // Besides returning the module flags, this call attaches each module's data to the
            // device as a side effect.
            var moduleType = GetBomAnalyzerData(device, result);
            
            AnalyzerTreeItem tmpItem = new AnalyzerTreeItem(info.CatalogNumber, moduleType, false);
            tmpItem.DeviceInstanceId = info.InstanceId;
            // Index comes from the device: the pre-order number in deep mode, the InstanceId in
            // flat mode.
            tmpItem.Index = device.Index;
            tmpItem.Description = info.Description;
            tmpItem.ExtendedListPrice = info.ExtendedListPrice;
            tmpItem.UnitListPrice = info.UnitListPrice;
            tmpItem.Quantity = info.Quantity;

            return tmpItem;
        }

        private static AnalyzerTreeItem CreateReq(DevInfo info, BOMAnalyzerResult result, ref int index, IDictionary<long, AnalyzerDevice> devices)
        {
            // Incremented before use, so the first node gets 1. Because it is passed by ref, the
            // numbering continues across siblings and across the top-level loop.
            ++index;

            var deviceItem = new AnalyzerDevice
            {
                CatalogNumber = info.CatalogNumber,
                DeviceInstanceId = info.InstanceId,
                Index = index,
                Description = info.Description,
                UnitListPrice = info.UnitListPrice,
                ExtendedListPrice = info.ExtendedListPrice,
                Quantity = info.Quantity,
                GraphicsId = info.GraphicsId,
                ProductId = info.ProductId,
                IsParent = info.IsParent
            };

            // Dictionary.Add throws on a duplicate key; each index here is new.
            devices.Add(index, deviceItem);

            var res = CreateAnalyzerTreeItem(info, deviceItem, result);

            if (info.Children != null)
            {
                foreach (var child in info.Children)
                {
                    var tmpItem = CreateReq(child, result, ref index, devices);

                    if (tmpItem != null)
                    {
                        // The children collection is created only when it is still null.
                        if (res.ChildrenCollection == null)
                        {
                            res.ChildrenCollection = new
                            ObservableCollection<AnalyzerTreeItem>();
                        }
                        res.ChildrenCollection.Add(tmpItem);
                    }
                }
            }

            return res;
        }

        private static AnalyzerDevice CreateAnalyzerDevice(DevInfo info, IDictionary<long, AnalyzerDevice> devices)
        {
            AnalyzerDevice tmpDevice;
            // A repeated InstanceId reuses the device stored first, so its fields come from the
            // first DevInfo seen.
            if (!devices.ContainsKey(info.InstanceId))
            {
                tmpDevice = new AnalyzerDevice();

                tmpDevice.CatalogNumber = info.CatalogNumber;
                tmpDevice.DeviceInstanceId = info.InstanceId;
                tmpDevice.Index = info.InstanceId;
                tmpDevice.Description = info.Description;
                tmpDevice.UnitListPrice = info.UnitListPrice;
                tmpDevice.ExtendedListPrice = info.ExtendedListPrice;
                tmpDevice.Quantity = info.Quantity;
                tmpDevice.GraphicsId = info.GraphicsId;
                tmpDevice.ProductId = info.ProductId;
                tmpDevice.IsParent = info.IsParent;

                devices.Add(tmpDevice.DeviceInstanceId, tmpDevice);
            }
            else
                tmpDevice = devices[info.InstanceId];
            return tmpDevice;
        }

        /// <summary>
        /// Looks the device's catalog number up in DetailedResult and returns the OR of the flags
        /// of every module found. It returns None when there are no detailed results or the catalog
        /// number is absent.
        /// </summary>
        private static ModuleType GetBomAnalyzerData(AnalyzerDevice device, BOMAnalyzerResult result)
        {
            Dictionary<string, Dictionary<string, List<BOMAnalyzerResult.DetailedItem>>> detailedRes = result.DetailedResult;
            if (detailedRes == null) return ModuleType.None;

            Dictionary<string, List<BOMAnalyzerResult.DetailedItem>> deviceDetailedInfo;
            if (!detailedRes.TryGetValue(device.CatalogNumber, out deviceDetailedInfo)) return ModuleType.None;

            ModuleType modulesAvailable = ModuleType.None;

            foreach (var keyModulePair in deviceDetailedInfo)
            {
                // Recreated for each module and keyed by that module name's hash, which is the
                // same for every item in the inner loop. So only the first item with a non-null
                // DescriptionPart is applied per module, and later ones are skipped.
                Dictionary<int, int> usedModules = new Dictionary<int, int>();
                foreach (BOMAnalyzerResult.DetailedItem detailedItem in keyModulePair.Value)
                {
                    if (detailedItem.DescriptionPart == null)
                        continue;

                    var key = keyModulePair.Key.GetHashCode();
                    if (usedModules.ContainsKey(key))
                        continue;

                    usedModules[key] = key;

                    // An unknown name gives None, which adds no flag, but its data is still
                    // attached to the device.
                    var bomModuleType = TranslateBaTypes(keyModulePair.Key);
                    SetBomAnalyzerData(device, detailedItem, keyModulePair.Key, bomModuleType);
                    modulesAvailable = modulesAvailable | bomModuleType;
                }
            }

            return modulesAvailable;
        }

        /// <summary>
        /// The user name is checked first, so at most one warning is shown.
        /// </summary>
        private static bool VerifyBomAnalyzerInput(string username, string sfdcAccount)
        {
            if (string.IsNullOrEmpty(username))
            {
                MessageBox.Show(Resource.IDS_BOM_ANALUZER_INVALID_CREDENTIALS, Resource.IDS_BOM_ANALYZER_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else if (string.IsNullOrEmpty(sfdcAccount))
            {
                MessageBox.Show(Resource.IDS_BOM_ANALYZER_INVALID_SALES_FORCE, Resource.IDS_BOM_ANALYZER_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Turns one detailed item into one or more AnalyzerModuleData on the device. When values
        /// split, keys Part="A;B;" and Date="X;Y;" give module 0 {Part=A, Date=X} and module 1
        /// {Part=B, Date=Y}.
        /// </summary>
        private static void SetBomAnalyzerData(AnalyzerDevice device, BOMAnalyzerResult.DetailedItem detailedItem, string bomModuleName, ModuleType bomModuleType)
        {
            AnalyzerModuleData moduleData = new AnalyzerModuleData(bomModuleType, bomModuleName, null, null);

            int modulesCount = 0;
            AnalyzerModuleData[] moduleDataArray = null;
            bool shouldSplitBomKeyValue = ShouldSplitJunk(detailedItem.DescriptionPart.KeyValues, ref modulesCount);
            // Split modules are added to the device before they are filled; the single unsplit
            // module is added after the loop.
            if (shouldSplitBomKeyValue)
            {
                //do the spliting
                moduleDataArray = new AnalyzerModuleData[modulesCount];
                for (int i = 0; i < modulesCount; ++i)
                {
                    moduleDataArray[i] = new AnalyzerModuleData(bomModuleType, bomModuleName, null, null);
                    device.AddModule(moduleDataArray[i]);
                }                   
            }

            foreach (var keyValue in detailedItem.DescriptionPart.KeyValues)
            {
                // split the value on ';' chars
                if (shouldSplitBomKeyValue)
                {
                    // The split has modulesCount+1 parts; the loop uses only the first
                    // modulesCount, one per module.
                    var innerValues = keyValue.Value.Split(';');
                    //item [modulesCount] equals to String.Empty because of the last char of the split is ';' 
                    for (int i = 0; i < innerValues.Length - 1; ++i)
                        AddItemInternal(device, keyValue.Key, innerValues[i]?.TrimEnd(';'), moduleDataArray[i]);
                }   
                else
                    AddItemInternal(device, keyValue.Key, keyValue.Value?.TrimEnd(';'), moduleData);
            }
            if (!shouldSplitBomKeyValue)
                device.AddModule(moduleData);
        }

        /// <summary>
        /// Pairs with a null or empty key are dropped. An alternate or migration key on a device
        /// with a non-zero instance id sets AlternateSku to (instance id, product id, value), and a
        /// later such key overwrites it.
        /// </summary>
        private static void AddItemInternal(AnalyzerDevice device, string key, string val, AnalyzerModuleData data)
        {
            if (string.IsNullOrEmpty(key))
                return;

            Tuple<string, string> item = new Tuple<string, string>(key, val);

            data.Data.Add(item);

            if ((key == KeyAlternateSku || key == KeyMigrationProduct) && device.DeviceInstanceId != 0)
                data.AlternateSku = new Tuple<long, long, string>(device.DeviceInstanceId, device.ProductId, val);
        }

        private static bool ShouldSplitJunk(List<KeyValuePair<string, string>> keyValues, ref int modulesCount)
        {
            List<KeyValuePair<string, string>> valuesList = keyValues.ToList();
            // The count is the number of ';' in the first value: "A;B;C;" splits into four parts,
            // giving 3. It is written to the caller even when the method returns false.
            modulesCount = keyValues.First().Value.ToString().Split(new[] { ';' }).Length - 1;

            foreach (var keyValue in keyValues)
            {
                // Every value must be non-empty and contain the same number of ';' as the first.
                if (string.IsNullOrEmpty(keyValue.Value)
                    || !(keyValue.Value.ToString().Split(new[] { ';' }).Length - 1 == modulesCount))
                {
                    return false;
                }
            }

            // A single module, as with "A;", is not split; only two or more parallel modules are.
            return modulesCount > 1;
        }

        private static ModuleType TranslateBaTypes(string baType)
        {
            // Exact, case-sensitive matches; any other name returns None.
            if (baType == EoxName)
                return ModuleType.Eox;
            if (baType == VipName)
                return ModuleType.Vip;
			if(baType == CiscoOneName)
                return ModuleType.CiscoOne;
            if (baType == AlternatesName)
                return ModuleType.Alternates;
            if (baType == DnaName)
                return ModuleType.Dna;
            if (baType == ServiceModuleName)
                return ModuleType.ServiceModule;
            if (baType == ServicesName)
                return ModuleType.Services;
            if (baType == PromotionsName)
                return ModuleType.Promotion;

            return ModuleType.None;
        }
    }
}

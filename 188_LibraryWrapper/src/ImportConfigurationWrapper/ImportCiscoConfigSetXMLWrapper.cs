/*
 * Runs a modal dialog that fetches a config set, estimate or quote by ID from remote services, and
 * offers public methods that do the same fetches without showing the dialog. The constructor
 * builds the control and its two swappable grids. PreShowDialog sets the title, wires the
 * view-model commands and loads the user's price lists before binding. After OK,
 * PostShowDialogOnOk takes the ID from the list selection or the text field, calls the service
 * that matches UploadSystemType and keeps the response for the caller. ConfigSetRequest should be
 * set beforehand, because every service call and profile lookup here starts from it, and most
 * remote calls are bracketed by GUIAdapter.Adapter.Init and Destroy with the request's
 * CallbackMethod set to the progress callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Services;
using Solbetia.CCWDataManager;
using CCWMediator;
using Forms.Common.ViewModel;
using Forms.ImportManager.ImportConfiguration.ImportCiscoConfigSetFromXMLManager;
using Forms.ImportManager.ImportConfiguration.ImportCiscoConfigSetFromXMLManager.Model;
using Forms.ImportManager.ImportConfiguration.ImportCiscoConfigSetFromXMLManager.ViewModel;
using Forms.Properties;
using Solbetia.WpfControls.Model.CCWOrderingSystem;

namespace LibraryWrapper.ImportConfigurationWrapper
{
    /// <summary>
    /// Callers set ConfigSetRequest and UploadSystemType, show the dialog or call a public import
    /// method, then read GetConfigSetResponse or ImportStatus.
    /// </summary>
    public class ImportCiscoConfigSetXMLWrapper : Common.BaseWrapper
    {
        /// <summary>
        /// Shared request object; each import overwrites its ConfigSetID and CallbackMethod, and
        /// list requests and profile lookups are built from it.
        /// </summary>
        private ConfigSetRequestParam configSetRequestParam;

        /// <summary>
        /// Single view model bound to the dialog; ImportFromCCW also reads its ImportNotes flag
        /// even when the dialog is never shown.
        /// </summary>
        private ImportCiscoConfigSetFromXMLViewModel importCiscoConfigSetFromXMLViewModel =
            new ImportCiscoConfigSetFromXMLViewModel();

        /// <summary>
        /// Grid holding the search list; SwapContentControl switches between this grid and the
        /// ID-entry grid below.
        /// </summary>
        private Grid contentControlConfigSetList;
        private Grid contentControlConfigSetID;
        /// <summary>
        /// Starts false, which matches the constructor showing the ID-entry grid first.
        /// </summary>
        private bool showList;
        private GetConfigSetService getConfigSetService = new GetConfigSetService();
        /// <summary>
        /// Stays null until an import succeeds and is not cleared by later failed imports.
        /// </summary>
        private GetConfigSetServiceResponse getconfigsetresponse = null;
        private CCWUploadSystemType uploadSystemType = CCWUploadSystemType.CONFIG_SET_TYPE;
        /// <summary>
        /// When true, a successful dialog import is not published through GetConfigSetResponse.
        /// </summary>
        private bool invokeCPToIP = false;

        /// <summary>
        /// global price list map by ShortDescription
        /// </summary>
        private Dictionary<string, PriceListInfo> plMapByShortDescription = new Dictionary<string, PriceListInfo>();

        /// <summary>
        /// global price list map by PLID
        /// </summary>
        private Dictionary<int, PriceListInfo> plMapByID = new Dictionary<int, PriceListInfo>();

        public ImportCiscoConfigSetXMLWrapper()
        {
            MainControl = new ImportCiscoConfigSetControl();

            // Makes the process main window the owner of the WPF dialog so the dialog stays tied
            // to it.
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(MainControl);
            windowInteropHelper.Owner = Process.GetCurrentProcess().MainWindowHandle;

            // Both resources are cast to Grid, so a resource of another type throws
            // InvalidCastException here.
            contentControlConfigSetList = (Grid)MainControl.Resources["ConfigSetList"];
            contentControlConfigSetID = (Grid)MainControl.Resources["ConfigSetFromID"];
            importCiscoConfigSetFromXMLViewModel.ContentControlToShow = contentControlConfigSetID;

            // Notes are imported by default; only a stored value of exactly "0" turns them off,
            // while a missing manager, a missing key or any other value keeps them on.
            bool bImportNotes = true;
            CCWXmlManager ccwXmlmanager = CCWXmlManager.GetInstance();

            if (ccwXmlmanager != null)
            {
                string bImportNote = ccwXmlmanager.GetCCWDataValue("importNote");
                if (bImportNote != null)
                {
                    if (bImportNote.Equals("0"))
                        bImportNotes = false;
                }
            }

            importCiscoConfigSetFromXMLViewModel.ImportNotes = bImportNotes;

            // Only ImportFromCCW sets this to true; the dialog path never changes it.
            ImportStatus = false;
        }

        public ConfigSetRequestParam ConfigSetRequest
        {
            get { return configSetRequestParam; }
            set { configSetRequestParam = value; }
        }

        public bool ImportStatus { get; set; }

        public GetConfigSetServiceResponse GetConfigSetResponse
        {
            get { return getconfigsetresponse; }
        }

        public bool InvokeCPToIP
        {
            get { return invokeCPToIP; }
            set { invokeCPToIP = value; }
        }

        public CCWUploadSystemType UploadSystemType
        {
            get { return uploadSystemType; }
            set { uploadSystemType = value; }
        }

        /// <summary>
        /// Runs before the dialog opens; it hooks the buttons to handlers and fills the price lists
        /// while the view model is not yet bound.
        /// </summary>
        protected override void PreShowDialog()
        {
            // Any upload type other than estimate or quote gets the ConfigSet title and label.
            if (UploadSystemType == CCWUploadSystemType.ESTIMATE_TYPE)
            {
                MainControl.Title = "Import CCW Estimate";
                importCiscoConfigSetFromXMLViewModel.SystemOrderTypeTextBlock = "CCW Estimate";
            }
            else if (UploadSystemType == CCWUploadSystemType.QUOTE_TYPE)
            {
                MainControl.Title = "Import Quote";
                importCiscoConfigSetFromXMLViewModel.SystemOrderTypeTextBlock = "Quote";
            }
            else
            {
                MainControl.Title = "Import ConfigSet";
                importCiscoConfigSetFromXMLViewModel.SystemOrderTypeTextBlock = "ConfigSet";
            }

            // dialogResult records which button closed the window, and Close ends the modal loop.
            importCiscoConfigSetFromXMLViewModel.CancelButtonCommand += delegate
            {
                dialogResult = System.Windows.Forms.DialogResult.Cancel;
                MainControl.Close();
            };

            importCiscoConfigSetFromXMLViewModel.OKButtonCommand += delegate
            {
                dialogResult = System.Windows.Forms.DialogResult.OK;
                MainControl.Close();
            };

            importCiscoConfigSetFromXMLViewModel.UpdateButtonCommand += delegate { UpdateConfigSetList(); };

            importCiscoConfigSetFromXMLViewModel.ClrearButtonCommand += delegate { importCiscoConfigSetFromXMLViewModel.Reset(); };

            // Search toggles from the ID grid to the list grid.
            importCiscoConfigSetFromXMLViewModel.SearchListButtonCommand += delegate { SwapContentControl(); };

            // The selection is cleared first so that ConfigSetIdToImport falls back to the typed
            // ID once the user is back on the ID grid.
            importCiscoConfigSetFromXMLViewModel.SearchFromListCancelButtonCommand += delegate
            {
                RemoveImportCiscoConfigSetEntrySelection();
                SwapContentControl();
            };

            // The resolved ID is copied into the text field before the swap, so the ID grid shows
            // what will be imported.
            importCiscoConfigSetFromXMLViewModel.SearchFromListSelectButtonCommand += delegate
            {
                importCiscoConfigSetFromXMLViewModel.ConfigSetIdTextField = ConfigSetIdToImport();
                SwapContentControl();
            };

            // The price lists are loaded before DataContext is set, so the bound view model
            // already has its collection and default selection.
            UpdatePriceList();

            MainControl.DataContext = importCiscoConfigSetFromXMLViewModel;
        }

        protected override void PostShowDialogOnCancel()
        {
        }

        /// <summary>
        /// F1 opens the help file found under the application path, at the topic named in settings.
        /// </summary>
        protected override void OnKeyF1EventHandler()
        {
            string helpFile = System.IO.Path.Combine(DxAPI.Application.ActiveApplication.AppPath, Settings.Default.HELP_FILE_MAIN);
            System.Windows.Forms.Help.ShowHelp(null, helpFile, Settings.Default.HELP_FILE_INTERNAL);
        }

        /// <summary>
        /// Called after OK; it does the actual fetch, reports errors in message boxes and stores
        /// the result only on success.
        /// </summary>
        protected override void PostShowDialogOnOk()
        {
            // The assignment writes the chosen ID into the request and tests it in one step; null
            // means neither a list row nor typed text was given.
            if ((configSetRequestParam.ConfigSetID = ConfigSetIdToImport()) != null)
            {
                string wndTitle = string.Empty;
                GetConfigSetServiceResponse importedConfigSet = null;
                // An upload type outside these three cases leaves importedConfigSet null and
                // wndTitle empty, so it is reported below as an invalid ID.
                switch (this.UploadSystemType)
                {
                    case CCWUploadSystemType.CONFIG_SET_TYPE:
                        wndTitle = "Import ConfigSet";
                        GUIAdapter.Adapter.Init(wndTitle, string.Empty, this.windowInteropHelper.Handle);
                        configSetRequestParam.CallbackMethod = GUIAdapter.Adapter.ProgressCallbackMethod;
                        // The config-set path neither saves nor applies the import-notes
                        // preference, unlike the estimate and quote paths.
                        importedConfigSet = getConfigSetService.GetConfigSet(configSetRequestParam);
                        break;
                    case CCWUploadSystemType.ESTIMATE_TYPE:
                        wndTitle = "Import Estimate";
                        GUIAdapter.Adapter.Init(wndTitle, string.Empty, this.windowInteropHelper.Handle);
                        configSetRequestParam.CallbackMethod = GUIAdapter.Adapter.ProgressCallbackMethod;
                        importedConfigSet = GetEstimateServiceOAGI.GetConfigSetResponse(configSetRequestParam);
                        // Saves the notes checkbox as "1" or "0"; the constructor reads this value
                        // back on the next dialog.
                        if (importCiscoConfigSetFromXMLViewModel != null)
                        {
                            CCWXmlManager ccwXmlmanager = CCWXmlManager.GetInstance();

                            //Save import note
                            if (ccwXmlmanager != null)
                            {
                                ccwXmlmanager.SetCCWData("importNote", (importCiscoConfigSetFromXMLViewModel.ImportNotes == true) ? "1" : "0");
                            }
                        }
                        //CLear notes if necessary
                        if (importedConfigSet != null)
                        {
                            // When notes are off, the note of every returned item is cleared in
                            // place before the response is checked or stored.
                            if (importCiscoConfigSetFromXMLViewModel != null && importCiscoConfigSetFromXMLViewModel.ImportNotes == false)
                            {
                                foreach (ConfigItem item in importedConfigSet)
                                {
                                    item.Note = null;
                                }
                            }
                        }
                        break;
                    case CCWUploadSystemType.QUOTE_TYPE:
                        wndTitle = "Import Quote";

                        GUIAdapter.Adapter.Init(wndTitle, string.Empty, this.windowInteropHelper.Handle);
                        configSetRequestParam.CallbackMethod = GUIAdapter.Adapter.ProgressCallbackMethod;

                        importedConfigSet = GetQuoteServiceOAGI.GetConfigSetResponse(configSetRequestParam);
                        if (importCiscoConfigSetFromXMLViewModel != null)
                        {
                            CCWXmlManager ccwXmlmanager = CCWXmlManager.GetInstance();

                            //Save import note
                            if (ccwXmlmanager != null)
                            {
                                ccwXmlmanager.SetCCWData("importNote", (importCiscoConfigSetFromXMLViewModel.ImportNotes == true) ? "1" : "0");
                            }
                        }
                        //CLear notes if necessary
                        if (importedConfigSet != null)
                        {
                            if (importCiscoConfigSetFromXMLViewModel != null && importCiscoConfigSetFromXMLViewModel.ImportNotes == false)
                            {
                                foreach (ConfigItem item in importedConfigSet)
                                {
                                    item.Note = null;
                                }
                            }
                        }
                        break;
                }

                // Replaces the returned price list with the entry from the user's profile that has
                // the same short description, and keeps the returned one when there is no match.
                if (importedConfigSet?.PriceListInfo?.ShortDescription != null)
                {
                    PriceListInfo plInfo = ProfileService.GetUserProfile(this.ConfigSetRequest)?.GetPLInfoByShortDescr(importedConfigSet.PriceListInfo.ShortDescription);
                    if (plInfo != null)
                    {
                        importedConfigSet.PriceListInfo = plInfo;
                    }
                }

                // A service error takes precedence over an empty result; in both cases nothing is
                // stored.
                if (importedConfigSet != null && importedConfigSet.ContainError)
                {
                    System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)this.MainControl.Owner, importedConfigSet.ErrorMessage, wndTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                else if (importedConfigSet == null || importedConfigSet.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)this.MainControl.Owner, "ID is invalid. Please check the ID and try again.", wndTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                else
                {
                    // Success is the only outcome that may set the response, and only when
                    // InvokeCPToIP is false.
                    if (!invokeCPToIP)
                        getconfigsetresponse = importedConfigSet;
                }
                // Closes the progress UI after the fetch whatever its outcome; the no-ID branch
                // below never opened it.
                GUIAdapter.Adapter.Destroy();
            }
            else
            {
                // This box has no owner window, unlike the ones above.
                System.Windows.Forms.MessageBox.Show("No configuration was selected", "Import Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Imports the given ID without showing the dialog: estimates when bImportEstimate is true,
        /// quotes otherwise. A null or empty ID does nothing and leaves ImportStatus and the
        /// response unchanged.
        /// </summary>
        public void ImportFromCCW(bool bImportEstimate, string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                string captionText;

                GetConfigSetServiceResponse importedConfigSet = null;
                // Overwrites any ID left in the shared request by an earlier import.
                configSetRequestParam.ConfigSetID = id;
                if (bImportEstimate)
                {
                    captionText = "Import Estimate";
                    // The estimate path takes the process main window as the progress owner, while
                    // the quote path below uses windowInteropHelper.Handle.
                    GUIAdapter.Adapter.Init(captionText, string.Empty, Process.GetCurrentProcess().MainWindowHandle);
                    configSetRequestParam.CallbackMethod = GUIAdapter.Adapter.ProgressCallbackMethod;

                    importedConfigSet = GetEstimateServiceOAGI.GetConfigSetResponse(configSetRequestParam);
                    // The notes flag comes from the view model, which holds the constructor-loaded
                    // value unless the dialog changed it, and it is saved back either way.
                    if (importCiscoConfigSetFromXMLViewModel != null)
                    {
                        CCWXmlManager ccwXmlmanager = CCWXmlManager.GetInstance();

                        //Save import note
                        if (ccwXmlmanager != null)
                        {
                            ccwXmlmanager.SetCCWData("importNote", (importCiscoConfigSetFromXMLViewModel.ImportNotes == true) ? "1" : "0");
                        }
                    }
                    //CLear notes if necessary
                    if (importedConfigSet != null)
                    {
                        if (importCiscoConfigSetFromXMLViewModel != null && importCiscoConfigSetFromXMLViewModel.ImportNotes == false)
                        {
                            foreach (ConfigItem item in importedConfigSet)
                            {
                                item.Note = null;
                            }
                        }
                    }
                }
                else
                {
                    captionText = "Import Quote";
                    GUIAdapter.Adapter.Init(captionText, string.Empty, this.windowInteropHelper.Handle);
                    configSetRequestParam.CallbackMethod = GUIAdapter.Adapter.ProgressCallbackMethod;

                    importedConfigSet = BeldeTia.Services.GetQuoteServiceOAGI.GetConfigSetResponse(configSetRequestParam);
                    if (importCiscoConfigSetFromXMLViewModel != null)
                    {
                        CCWXmlManager ccwXmlmanager = CCWXmlManager.GetInstance();

                        //Save import note
                        if (ccwXmlmanager != null)
                        {
                            ccwXmlmanager.SetCCWData("importNote", (importCiscoConfigSetFromXMLViewModel.ImportNotes == true) ? "1" : "0");
                        }
                    }
                    //CLear notes if necessary
                    if (importedConfigSet != null)
                    {
                        if (importCiscoConfigSetFromXMLViewModel != null && importCiscoConfigSetFromXMLViewModel.ImportNotes == false)
                        {
                            foreach (ConfigItem item in importedConfigSet)
                            {
                                item.Note = null;
                            }
                        }
                    }
                }

                // The price list swap is skipped on a null response, and the checks below report
                // it as an invalid ID.
                if (importedConfigSet != null)
                {
                    if (importedConfigSet.PriceListInfo?.ShortDescription != null)
                    {
                        PriceListInfo plInfo = CCWMediator.ProfileService.GetUserProfile(this.ConfigSetRequest)?.GetPLInfoByShortDescr(importedConfigSet.PriceListInfo.ShortDescription);
                        if (plInfo != null)
                        {
                            importedConfigSet.PriceListInfo = plInfo;
                        }
                    }
                }

                // These boxes have no owner window, unlike the dialog path.
                if (importedConfigSet != null && importedConfigSet.ContainError)
                {
                    System.Windows.Forms.MessageBox.Show(importedConfigSet.ErrorMessage, captionText, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                else if (importedConfigSet == null || importedConfigSet.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("ID is invalid. Please check the ID and try again.", captionText, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                else
                {
                    // Unlike the dialog path, success here ignores InvokeCPToIP and also sets
                    // ImportStatus.
                    this.getconfigsetresponse = importedConfigSet;
                    this.ImportStatus = true;
                }
                GUIAdapter.Adapter.Destroy();
            }
        }

        /// <summary>
        /// Backs the dialog's Update button: it fetches the list of items changed between the
        /// chosen start date and now and refills the view model's rows.
        /// </summary>
        private void UpdateConfigSetList()
        {
            string captionText = "Get ConfigSet List";
            if (UploadSystemType == CCWUploadSystemType.ESTIMATE_TYPE)
            {
                captionText = "Get Estimate List";
            }
            else if (UploadSystemType == CCWUploadSystemType.QUOTE_TYPE)
            {
                captionText = "Get Quote List";
            }

            GUIAdapter.Adapter.Init(captionText, string.Empty, Process.GetCurrentProcess().MainWindowHandle);

            // The range runs from the view model's start date up to the moment of the call.
            GetConfigsetListRequest request = new GetConfigsetListRequest(configSetRequestParam)
                {
                    From = importCiscoConfigSetFromXMLViewModel.StartDateTime, To = DateTime.Now
                };
            request.CallbackMethod = GUIAdapter.Adapter.ProgressCallbackMethod;
            // Carries the PLID of the price list selected in the dialog, so the list request is
            // tied to that price list.
            request.PriceListInfo = new PriceListInfo()
                {
                    PLID = importCiscoConfigSetFromXMLViewModel.PriceListSelectedValue
                };

            GetConfigsetListResponse configsetListResponse = null;
            // Any other upload type leaves the response null, which goes to the not-found message
            // below.
            switch (UploadSystemType)
            {
                case CCWUploadSystemType.CONFIG_SET_TYPE:
                    configsetListResponse = new BeldeTia.Services.GetConfigsetListService().GetConfigsetList(request);
                    break;
                case CCWUploadSystemType.ESTIMATE_TYPE:
                    // The second argument is passed as null.
                    configsetListResponse = GetEstimateListService.GetConfigsetList(request,null);
                    break;
                case CCWUploadSystemType.QUOTE_TYPE:
                    configsetListResponse = GetQuoteListService.GetConfigsetList(request);
                    break;
            }

            // Old rows are cleared before the new ones are added, so an empty result also empties
            // the list.
            importCiscoConfigSetFromXMLViewModel.Clear();

            // Short description of the selected price list, used below to filter estimates; it is
            // null when the selected PLID is not in plMapByID.
            string sel_sd = GetSelectedShortDescription();
            if (configsetListResponse != null && configsetListResponse.Count > 0)
            {
                foreach (ConfigsetListResponseItem item in configsetListResponse)
                {
                    string priceName = null;
                    // Quote rows show the raw PriceList value as both the name and the ID.
                    if (UploadSystemType == CCWUploadSystemType.QUOTE_TYPE)
                    {
                        importCiscoConfigSetFromXMLViewModel.AddEntity(new ImportCiscoConfigSetFromXMLEntity()
                        {
                            ConfigSetID = item.ConfigurationSetID,
                            ConfigSetName = item.ConfigurationSetName,
                            LastModificationDateTime = item.LastModificationDateTime,
                            Status = item.ConfigurationSetStatus,
                            CreatedBy = item.CreatedBy,
                            PriceList = item.PriceList,
                            PriceListId = item.PriceList
                        });
                    }
                    else
                    {
                        if (UploadSystemType == CCWUploadSystemType.CONFIG_SET_TYPE)
                        {
                            // For config sets, PriceList holds a numeric PLID that is turned into
                            // a display name; unparsable or unknown values give "".
                            priceName = GetPriceListNameByID(item.PriceList);
                        }
                        else
                        {
                            // Estimate
                            if (sel_sd != item.PriceList)
                            {
                                continue;
                            }
                            // Items whose short description is not in the profile map are also
                            // dropped, since their display name cannot be resolved.
                            if (!plMapByShortDescription.TryGetValue(item.PriceList, out var pli))
                            {
                                continue;
                            }
                            priceName = pli.Name;
                        }
                        importCiscoConfigSetFromXMLViewModel.AddEntity(new ImportCiscoConfigSetFromXMLEntity()
                        {
                            ConfigSetID = item.ConfigurationSetID,
                            ConfigSetName = item.ConfigurationSetName,
                            LastModificationDateTime = item.LastModificationDateTime,
                            Status = item.ConfigurationSetStatus,
                            CreatedBy = item.CreatedBy,
                            PriceList = priceName,
                            PriceListId = item.PriceList
                        });
                    }
                }
            }
            else
            {
                // Every type except quote, config set included, gets the estimate wording here.
                string strCaption = "Import Estimate";
                string message = "No Estimate found";
                if (UploadSystemType == CCWUploadSystemType.QUOTE_TYPE)
                {
                    strCaption = "Import Quote";
                    message = "No Quote found";
                }

                System.Windows.Forms.MessageBox.Show(message, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            GUIAdapter.Adapter.Destroy();
        }

        /// <summary>
        /// Passing IntPtr.Zero makes ImportCcwListEx use windowInteropHelper.Handle as the progress
        /// owner.
        /// </summary>
        public List<CcwData> ImportCcwList(bool bImportEstimate, int daysBack)
        {
            return ImportCcwListEx(bImportEstimate, daysBack, IntPtr.Zero);
        }

        /// <summary>
        /// Lists estimates or quotes changed within the last daysBack days without touching the
        /// view model; handle, if not zero, owns the progress UI.
        /// </summary>
        public List<CcwData> ImportCcwListEx(bool bImportEstimate, int daysBack, IntPtr handle)
        {
            string captionText = "Get Estimate List";
            if (!bImportEstimate)
            {
                captionText = "Get Quote List";
            }

            GUIAdapter.Adapter.Init(captionText, string.Empty, handle != IntPtr.Zero ? handle : this.windowInteropHelper.Handle);

            // For example, daysBack 30 asks for items changed from 30 days before now up to now.
            GetConfigsetListRequest request = new GetConfigsetListRequest(this.ConfigSetRequest)
                { From = DateTime.Now.AddDays(-1 * daysBack), To = DateTime.Now };
            request.CallbackMethod = GUIAdapter.Adapter.ProgressCallbackMethod;
            // No price list is set, so unlike the dialog list this request is not tied to a
            // selected price list.
            request.PriceListInfo = null;
            List<CcwData> resultList = new List<CcwData>();
            if (bImportEstimate)
            {
                var configsetListResponse = GetEstimateListService.GetConfigsetList(request, null);
                if (configsetListResponse != null && configsetListResponse.Any())
                {
                    // Estimate rows keep only the date part of the modification time, store the
                    // status as text and take the price list from its description.
                    resultList.AddRange(configsetListResponse.Select(item => new EstimateData()
                    {
                        Id = item.ConfigurationSetID,
                        Name = item.ConfigurationSetName,
                        LastModification = item.LastModificationDateTime.Date,
                        Status = item.ConfigurationSetStatus.ToString(),
                        CreatedBy = item.CreatedBy,
                        PriceList = item.PriceListDescription
                    }));
                }
            }
            else
            {
                // Quotes use GetConfigsetListNew, whose response wraps its rows in Items, and each
                // row is mapped to a QuoteData with its deal fields.
                var configsetListResponse = GetQuoteListService.GetConfigsetListNew(request,null);
                if (configsetListResponse?.Items != null && configsetListResponse.Items.Any())
                {
                    resultList.AddRange(configsetListResponse.Items.Select(item => new QuoteData()
                    {
                        Id = item.QuoteID,
                        CreateDateTime = item.CreateDateTime,
                        LastModification = item.LastModificationDateTime,
                        Status = item.Status,
                        DealConsumption = item.DealConsumption,
                        PriceList = item.PriceList,
                        DealId = item.DealID,
                        DealType = item.DealType,
                        DealTotal = item.DealTotal,
                        EndCustomerName = item.EndCustomerName,
                        IntendedUse = item.IntendedUse,
                        ShareAccessKey = item.ShareAccessKey,
                        ExpirationDateTime = item.ExpirationDateTime
                    }));
                }
            }

            // The progress UI is closed before any message box, so the warning is not hidden
            // behind it.
            GUIAdapter.Adapter.Destroy();
            // The method never returns null; an empty list is returned after the warning.
            if (resultList.Any())
            {
                return resultList;
            }

            string strCaption = "Import Estimate";
            string message = "No Estimate found";
            if (!bImportEstimate)
            {
                strCaption = "Import Quote";
                message = "No Quote found";
            }

            System.Windows.Forms.MessageBox.Show(message, strCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            
            return resultList;
        }

        /// <summary>
        /// Finds the display name of a price list from its numeric ID by searching the view model's
        /// name-to-PLID collection by value, returning the first matching name.
        /// </summary>
        private string GetPriceListNameByID(string priceListId)
        {
            int plId = 0;
            // Returns "" when the collection is null or the text is not an integer, so "abc" gives
            // "".
            if (importCiscoConfigSetFromXMLViewModel.PriceListCollection != null && Int32.TryParse(priceListId, out plId))
            {
                // DefaultIfEmpty supplies "" when no entry has that PLID, so a valid number with
                // no match also yields "".
                return importCiscoConfigSetFromXMLViewModel.PriceListCollection.Where(it => it.Value == plId).Select(it => it.Key)
                    .DefaultIfEmpty("").FirstOrDefault();
            }
            return "";
        }

        /// <summary>
        /// Maps the PLID selected in the dialog to its short description, or null when plMapByID
        /// has no such PLID, for example before UpdatePriceList filled it.
        /// </summary>
        public string GetSelectedShortDescription()
        {
            int plid = importCiscoConfigSetFromXMLViewModel.PriceListSelectedValue;
            if (!plMapByID.TryGetValue(plid, out var pli))
            {
                return null;
            }

            return pli.ShortDescription;
        }

        /// <summary>
        /// Fills both price-list maps and the view model's collection from the user profile and
        /// picks the default selection; any failure is swallowed.
        /// </summary>
        private void UpdatePriceList()
        {
            try
            {
                UserProfileResponse response = CCWMediator.ProfileService.GetUserProfile(this.ConfigSetRequest);
                // A missing profile leaves the collection empty and nothing selected.
                if (response == null)
                {
                    return;
                }
                PriceListInfo[] priceLists = response.PriceLists;
                if (priceLists != null)
                {
                    if (0 != priceLists.Length)
                    {
                        int default_index = -1;
                        for (int i = 0; i < priceLists.Length; ++i)
                        {
                            // The first list seen for each non-empty short description wins; lists
                            // with an empty short description, or a repeated one, stay out of both
                            // maps.
                            if (!string.IsNullOrEmpty(priceLists[i].ShortDescription) &&
                                !plMapByShortDescription.ContainsKey(priceLists[i].ShortDescription))
                            {
                                plMapByShortDescription[priceLists[i].ShortDescription] = priceLists[i];
                                if (!plMapByID.ContainsKey(priceLists[i].PLID))
                                {
                                    plMapByID[priceLists[i].PLID] = priceLists[i];
                                }
                            }
                            // Every list is added to the dialog's collection, whether or not it
                            // entered the maps.
                            importCiscoConfigSetFromXMLViewModel.PriceListCollection.Add(priceLists[i].Name, priceLists[i].PLID);

                            // The last list with exactly this name becomes the default; with none,
                            // the first list is selected.
                            if (priceLists[i].Name.Equals("Global Price List - US"))
                            {
                                default_index = i;
                            }
                        }
                        if (default_index > -1)
                        {
                            importCiscoConfigSetFromXMLViewModel.PriceListSelected = priceLists[default_index].Name;
                        }
                        else
                        {
                            importCiscoConfigSetFromXMLViewModel.PriceListSelected = priceLists[0].Name;
                        }
                    }
                    else
                    {
                        // An empty array gets a single fixed fallback entry, selected by default;
                        // a null array leaves the collection empty.
                        importCiscoConfigSetFromXMLViewModel.PriceListCollection.Add("Global Price List - US", 1109);
                        importCiscoConfigSetFromXMLViewModel.PriceListSelected = "Global Price List - US";
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns a new name-to-PLID dictionary built from the user profile and fills the shared
        /// maps as UpdatePriceList does, without changing the view model or its selection.
        /// </summary>
        public Dictionary<string, int> GetPricelists()
        {
            Dictionary<string, int> pricelists = new Dictionary<string, int>();
            try
            {
                UserProfileResponse response = CCWMediator.ProfileService.GetUserProfile(this.ConfigSetRequest);
                if (response == null)
                {
                    return pricelists;
                }
                PriceListInfo[] priceLists = response.PriceLists;
                if (priceLists != null)
                {
                    if (0 != priceLists.Length)
                    {
                        for (int i = 0; i < priceLists.Length; ++i)
                        {
                            if (!string.IsNullOrEmpty(priceLists[i].ShortDescription) &&
                                !plMapByShortDescription.ContainsKey(priceLists[i].ShortDescription))
                            {
                                plMapByShortDescription[priceLists[i].ShortDescription] = priceLists[i];
                                if (!plMapByID.ContainsKey(priceLists[i].PLID))
                                {
                                    plMapByID[priceLists[i].PLID] = priceLists[i];
                                }
                            }
                            // Dictionary.Add throws on a repeated name; the empty catch then ends
                            // the loop, and the lists added so far are returned.
                            pricelists.Add(priceLists[i].Name, priceLists[i].PLID);
                        }
                    }
                    else
                    {
                        // An empty array yields the single fixed fallback entry; a null array or
                        // missing profile yields an empty dictionary.
                        pricelists.Add("Global Price List - US", 1109);
                    }
                }
            }
            catch (Exception)
            {
            }
            return pricelists;
        }

        /// <summary>
        /// A selected list row takes priority over the typed ID; null means neither is present, and
        /// empty text counts as not present.
        /// </summary>
        private string ConfigSetIdToImport()
        {
            if (importCiscoConfigSetFromXMLViewModel.SelectedImportCiscoConfigSetFromXMLEntity == null)
            {
                if (string.IsNullOrEmpty(importCiscoConfigSetFromXMLViewModel.ConfigSetIdTextField))
                {
                    return null;
                }

                return importCiscoConfigSetFromXMLViewModel.ConfigSetIdTextField;
            }

            return importCiscoConfigSetFromXMLViewModel.SelectedImportCiscoConfigSetFromXMLEntity.ConfigSetID;
        }

        /// <summary>
        /// Each call flips the view, so Search followed by its Cancel or Select always brings the
        /// ID-entry grid back.
        /// </summary>
        private void SwapContentControl()
        {
            showList = !showList;
            importCiscoConfigSetFromXMLViewModel.ContentControlToShow = showList ? contentControlConfigSetList : contentControlConfigSetID;
        }

        /// <summary>
        /// With no selected row, ConfigSetIdToImport uses the typed ID text instead.
        /// </summary>
        private void RemoveImportCiscoConfigSetEntrySelection()
        {
            importCiscoConfigSetFromXMLViewModel.SelectedImportCiscoConfigSetFromXMLEntity = null;
        }
    }
}

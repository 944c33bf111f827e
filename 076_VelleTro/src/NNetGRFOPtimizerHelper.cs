/*
 * Shows a modal window that compares an initial configuration with refresh-replacement candidates
 * from a coverage query, and can upload the chosen target list. Invoke runs the query behind a
 * progress adapter, then turns the flat source and target item lists into trees through the
 * recursive Generate. It also wires an upload callback that validates the target list before
 * uploading it. InvokeForSection shows the same window from data already carried in a tag, with no
 * upload step.
 */
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Services;
using GUIAdapter;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.EnvelopProviders;
using Solbetia.WpfControls.ViewModels.RFReplacement;
using Solbetia.WpfControls.Views.RFReplacement;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;


namespace VelleTro
{
    public class NNetGRFOPtimizerHelper
    {
        public static void Invoke(IntPtr parentWindow, IConfigurationService service, ConfigurationEnvelop envelop)
        {
            // The helper's GetParentCandidates is the per-item lookup handed to the query.
            var helper = new ParentSelectorHelper(null);
            // The query fills param through ref; the progress callback and the upload step below
            // read it afterwards.
            BeldeTia.ConfigSetRequestParam param = null;
            string title = "Search for RF Replacement";
            // Init and Destroy bracket the long-running query so the progress UI, owned by the
            // parent handle, closes as soon as the query returns.
            GUIAdapter.Adapter.Init(title, "", parentWindow);
            var ret = Solbetia.Foundation.Configurator.EnvelopProviders.Extensions.RFCoverage(service, cur => helper.GetParentCandidates(cur), envelop, ref param);
            GUIAdapter.Adapter.Destroy();
            var parentWnd = System.Windows.Forms.NativeWindow.FromHandle(parentWindow);
            // Both lists are required to build the window. A null result or an uncancelled failure
            // shows the warning; a result with IsCanceled true returns silently.
            if (ret?.SourceList == null || ret?.TargetList == null)
            {
                if (ret == null || !ret.IsCanceled)
                {
                    System.Windows.Forms.MessageBox.Show(parentWnd, "Connectivity problem with cisco.com. Please try later.", title,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                Adapter.Destroy();
                return;
            }
            bool cancel = false;
            // Reports the next stage through the optional progress callback when the query
            // supplied one.
            param?.CallbackMethod?.Invoke("Prepare summary dialog", ref cancel);

            // The source tree is built with isSource true so uncovered-item icons appear only on
            // that side; both trees start from ParentID 0.
            RFReplacementCandidates _value = new RFReplacementCandidates(
                new RFRepacementVM
                {
                    Source = new ConfigItemContainerVM
                    {
                        Content = Generate(ret.SourceList, 0, true, ret),
                        Caption = "Initial Configuration",
                    },
                    Target = new ConfigItemContainerVM
                    {
                        Content = Generate(ret.TargetList, 0, false, ret),
                        Caption = "Refresh Replacement Options",
                    },
                    Currency = envelop.Currency,
                    UploadEvent = () =>
                    {
                        // This runs when the window raises its upload event, using param, ret and
                        // parentWindow captured from the enclosing call.
                        string uploadTitle = "Upload to CCW";
                        Adapter.Init(uploadTitle, "", parentWindow);
                        // Validation comes first, and the upload runs only if validation returned
                        // a response list. In either branch, a cancel counts only when the error
                        // reports HasBeenCanceled.
                        var responses = ValidateConfigServiceOAGI.CallVCS(param, ret.TargetList.ToArray());
                        bool retCancel = false;
                        string csid = null;
                        if (responses?.ResponseList == null)
                        {
                            retCancel = responses?.Error?.HasBeenCanceled == true;
                        }
                        else
                        {
                            var resp = UploadServiceEstimateOAGI.Upload(param, responses.ResponseList);
                            csid = resp?.ConfigSetID;
                            retCancel = resp?.CommunicationError?.HasBeenCanceled == true;
                        }
                        GUIAdapter.Adapter.Destroy();
                        // A non-empty config set ID means success. The ID is appended directly to
                        // EstimateURL, and the browser opens only if the user answers Yes.
                        if (!string.IsNullOrEmpty(csid))
                        {
                            if (System.Windows.Forms.MessageBox.Show(parentWnd, string.Format("CCW estimate {0} has been successfully created. Do you wish to navigate to estimate page?", csid), uploadTitle,
                                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                System.Diagnostics.Process.Start(param.ccw_ws_endpointAddress.EstimateURL + csid);
                            }
                        }
                        else if (!retCancel)
                        {
                            // The failure message is suppressed when the user cancelled.
                            System.Windows.Forms.MessageBox.Show(parentWnd, "Creation CCW estimate failed. Please try later.", uploadTitle,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                    },
                });
            // The WPF window needs its handle before it can be owned by a Win32 handle; setting
            // Owner keeps the dialog modal over the native parent.
            var helper2 = new WindowInteropHelper(_value);
            helper2.EnsureHandle();
            helper2.Owner = parentWindow;
            Adapter.Destroy();
            _value.ShowDialog();
        }
        /// <summary>
        /// Recursively builds a tree: it keeps the items whose ParentID equals parentID and fills
        /// each item's Content with the items whose ParentID is that item's curID. For example, A
        /// (curID 1, ParentID 0) and B (curID 2, ParentID 1) give root A with child B, and B gets
        /// an empty collection. Each level rescans the whole list, and null input yields null.
        /// </summary>
        private static ObservableCollection<ConfigItemVM> Generate(IEnumerable<ConfigItem> src, Decimal parentID, bool isSource, RFOptimizerResponse resp)
        {
            if (src == null)
                return null;
            return new ObservableCollection<ConfigItemVM>(src.Where(cur => cur.ParentID == parentID).Select(cur =>
            {
                ConfigItemVM ret = new ConfigItemVM { PartNumber = cur.PartNumber, Qty = cur.Qty, ExtendedPrice = cur.ExtendedPrice, Content = Generate(src, cur.curID, isSource, resp), IsRoot = parentID == 0 };
                // Only top-level items get validity icons. The else-if means an item can get
                // either Refresh (target side, "-RF" suffix) or Spare ("=" suffix), never both.
                if (parentID == 0)
                {
                    ret.AddIcon(cur.IsValid ? ConfigItemVM.IconState.Valid : ConfigItemVM.IconState.NotValid);
                    if (!isSource && cur.PartNumber != null && cur.PartNumber.EndsWith("-RF")) { ret.AddIcon(ConfigItemVM.IconState.Refresh); }
                    else if (cur.PartNumber != null && cur.PartNumber.EndsWith("=")) { ret.AddIcon(ConfigItemVM.IconState.Spare); }
                }
                // Included applies at every depth, not just to roots.
                if (cur.IsSystemSelected || cur.ProductType == ProductType.PidxxxLL)
                {
                    ret.AddIcon(ConfigItemVM.IconState.Included);
                }
                if (isSource)
                {
                    if (resp?.UncoverdItems != null)
                    {
                        // Matches by whatever equality ConfigItem defines, since Contains looks up
                        // the item itself.
                        if (resp.UncoverdItems.Contains(cur))
                        {
                            ret.AddIcon(ConfigItemVM.IconState.Uncovered);
                        }
                    }
                }
                if(resp?.AttentionMessages!= null)
                {
                    string message = null;
                    // Attention messages are keyed by item, and the icon carries the message text.
                    if (resp.AttentionMessages.TryGetValue(cur, out message))
                    {
                        ret.AddIcon(ConfigItemVM.IconState.Attention, message);
                    }
                }
                return ret;
            }));
        }
        public static bool IsSupportRFCoverage(ConfigurationEnvelop envelop)
        {
            return Solbetia.Foundation.Configurator.EnvelopProviders.Extensions.IsSupportRFCoverage(envelop);
        }

        public static void InvokeForSection(Window parent, object tag, string currency)
        {
            // Only a KeyValuePair of source items and response is handled; any other tag leaves
            // the method doing nothing. No UploadEvent is set, so this window has no upload
            // action.
            if(tag is KeyValuePair<IEnumerable<ConfigItem>, RFOptimizerResponse>)
            {
                var data = (KeyValuePair<IEnumerable<ConfigItem>, RFOptimizerResponse>)tag;
                Window _value = new RFReplacementCandidates(
                    new RFRepacementVM
                    {
                        Source = new ConfigItemContainerVM
                        {
                            Content = Generate(data.Key, 0, true, data.Value),
                            Caption = "Initial Configuration",
                        },
                        Target = new ConfigItemContainerVM
                        {
                            Content = Generate(data.Value.TargetList, 0, false, data.Value),
                            Caption = "Refresh Replacement Options",
                        },
                        Currency = currency,
                    });
                // The parent here is a WPF Window, so Owner is set directly without an interop
                // helper.
                _value.Owner = parent;
                _value.ShowDialog();
            }
        }
    }
}

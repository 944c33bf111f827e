/*
 * Turns the RF replacement candidates in an intermediate state into summary rows and shows them in
 * a modal window owned by a native parent window. Afterwards it prunes the candidate map. Each
 * source list in Item1 becomes one row, with its name and price and the name and price of its
 * matched target from Item2. Sources with no top-level item are left out. After the dialog closes,
 * each unselected row that has a candidate removes its source key from Item2, and all other
 * entries stay as they were.
 */
using BeldeTia;
using BeldeTia.Contract;
using CCWMediator;
using CommonDTO;
using GUIAdapter;
using Solbetia.WpfControls.ViewModels.RFReplacement;
using Solbetia.WpfControls.Views.RFReplacement;
using VelleTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Solbetia.DX.Net.Integ.Helpers;

namespace Solbetia.DX.Net.Integ.Helpers
{
    public class RFReplacementSummuryInvoker
    {
        /// <summary>
        /// Null or empty input gives zero; items priced 10 and 5.5 give 15.5.
        /// </summary>
        private static decimal ExtendedPrice(IEnumerable<ConfigItem> ciList)
        {
            decimal extPriceSum = ciList != null && ciList.Any() ? ciList.Sum(cur => cur.ExtendedPrice) : decimal.Zero;
            return extPriceSum;
        }
        public static void Invoke(IntPtr parentWindow, CCWMediator.IntemidiateState intemidiateState)
        {
            // The currency may be null here, since any link in the chain may be missing.
            string code = intemidiateState?.InputParam?.ConfigSetRequestParam?.PriceListInfo?.Currency;

            // A source with no entry in Item2 gets a null candidate, an empty target name, a zero
            // target price and a null Tag.
            var summItems = from cur in intemidiateState.RFReplacmentCandiates.Item1
                            let srcName = GetName(cur)
                            where srcName != null
                            let cantidate = !intemidiateState.RFReplacmentCandiates.Item2.TryGetValue(cur, out RFOptimizerResponse targetScope) ? null : targetScope
                            let targetName = GetName(cantidate?.TargetList) ?? string.Empty
                            let tag = cantidate != null ? new KeyValuePair<IEnumerable<ConfigItem>, RFOptimizerResponse>(cur, cantidate) : default(object)
                            select new RFSummaryItemVM
                            {
                                // A row starts selected, and marked covered, only when its
                                // candidate has a target list and no uncovered items.
                                SourceSKU = srcName,
                                TargetSKU = targetName,
                                SourcePrice = ExtendedPrice(cur),
                                TargetPrice = ExtendedPrice(cantidate?.TargetList),
                                IsSelected = cantidate?.TargetList != null && (cantidate?.UncoverdItems == null || !cantidate.UncoverdItems.Any()),
                                IsCovered = cantidate?.TargetList != null && (cantidate?.UncoverdItems == null || !cantidate.UncoverdItems.Any()),
                                Tag = tag
                            };

            RFSummuryItemContainerVM vm = new RFSummuryItemContainerVM(summItems.Where(cur=>cur != null), decimal.Zero, code);
            vm.HandleSelectedItem = VelleTro.NNetGRFOPtimizerHelper.InvokeForSection;

            RFReplacementScope win = new RFReplacementScope();
            win.SetVm(vm);
            // EnsureHandle creates the native handle before the dialog is shown, so that Owner can
            // tie it to the parent window.
            WindowInteropHelper helper = new WindowInteropHelper(win);
            helper.EnsureHandle();
            helper.Owner = parentWindow;

            GUIAdapter.Adapter.Destroy();

            var temp = win.ShowDialog();

            if(vm.Content != null)
            {
                // Deselected rows tell which candidates the user rejected.
                foreach(RFSummaryItemVM itemVM in vm.Content.Where(cur=>!cur.IsSelected))
                {
                    // Rows with no candidate carry a null Tag, fail this pattern and are skipped.
                    if (itemVM.Tag is KeyValuePair<IEnumerable<ConfigItem>, RFOptimizerResponse> keyVal)
                    {
                        IEnumerable<ConfigItem> key = keyVal.Key;
                        if (intemidiateState.RFReplacmentCandiates.Item2.ContainsKey(key))
                            intemidiateState.RFReplacmentCandiates.Item2.Remove(key);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the first item whose ParentID is zero as the top-level item. Part "A1" with Qty 2
        /// in a three-item list gives "A1[2],...". Returns null when there is no list or no such
        /// item.
        /// </summary>
        private static string GetName(IEnumerable<ConfigItem> srcList)
        {
            ConfigItem ci = srcList?.FirstOrDefault(cur1 => cur1.ParentID == decimal.Zero);
            if(ci != null)
            {
                string name = ci.PartNumber;
                if (ci.Qty > decimal.One)
                {
                    name += string.Format("[{0}]", ci.Qty);
                }
                if(srcList.Count() > 1)
                {
                    name += ",...";
                }
                return name;
            }
            return null;
        }
    }
}

/*
 * Enforces a quantity dependency between two component groups. Once the condition group holds
 * items, the affected group must have at least Minimum, at most Maximum when Maximum is positive,
 * and exactly condition quantity times Factor when Factor is at least 1. Evaluate checks these in
 * that order against ThisDevice and stops at the first failure. On failure it fills the inherited
 * add or remove lists, error message and title, and returns -1; otherwise it returns 1. Month and
 * year units are converted to months before the factor comparison, and mixing them with other
 * units fails the rule. CheckOptions applies the max and factor tests to prospective options,
 * marking them invalid instead of building lists.
 */
using System.Collections.Generic;
using System.Linq;
using Solbetia.NreRules.Locators;
using NreAPI;

namespace Solbetia.NreRules.Rules
{
    public class DependencyRule : RuleBase
    {
        public DependencyRule(Context.RuleContext ruleContext)
            : base(ruleContext)
        {
        }

        /* This is the Group whose Qty is changed, by GUI or by rule-enforcement */
        public IComponentLocator ConditionComponentLocator
        {
            get;
            set;
        }

        /// <summary>
        /// Lower bound on the affected group's Int32 total; 0 means any quantity meets it.
        /// </summary>
        public int Minimum
        {
            get;
            set;
        }

        /// <summary>
        /// Upper bound on the affected group's quantity; enforced only when greater than zero, and
        /// Evaluate compares it with the double total.
        /// </summary>
        public int Maximum
        {
            get;
            set;
        }

        /// <summary>
        /// Number of affected units required per condition unit; values below 1 turn off the ratio
        /// check in both Evaluate and CheckOptions.
        /// </summary>
        public int Factor
        {
            get;
            set;
        }

        /// <summary>
        /// Locates the group whose quantity depends on the condition group; add suggestions target
        /// its candidates.
        /// </summary>
        public IComponentLocator AfftectedComponentLocator
        {
            get;
            set;
        }

        /// <summary>
        /// Returns 1 when the rule passes or does not apply, and -1 on the first violated
        /// constraint; a -1 may also come from PreTestMixed when units are mixed.
        /// </summary>
        public override int Evaluate()
        {
            // check for null checks
            if (this.ConditionComponentLocator == null || this.AfftectedComponentLocator == null)
            {
                // A rule without both locators is treated as not configured and passes.
                return 1;
            }

            // both the condition-group and the affected-group must have candidate products,
            // otherwise return the rule as passed.
            if (!Utils.HasProdIds(ConditionComponentLocator.GetCandidateOptions(ThisDevice)))
            {
                return 1;
            }

            if (!Utils.HasProdIds(AfftectedComponentLocator.GetCandidateOptions(ThisDevice)))
            {
                return 1;
            }

            // preprocessing the data for later check
            int factor = Factor;
            List<Device> condItems = new List<Device>();
            // GetQtyInfoTotal also fills condItems with the matching devices; those devices are
            // queued for removal later when the affected group falls short of the ratio.
            int condQty = Utils.GetQtyInfoTotal(ConditionComponentLocator, ThisDevice, condItems).Int32Qty;
            // The rule is skipped only when the total is zero and no devices were found, so
            // devices whose quantities sum to zero still go through the checks.
            if (condQty == 0 && condItems.Count == 0)
            {
                return 1;
            }

            List<Device> affectedItems = new List<Device>();
            var affectedInfoTotal = Utils.GetQtyInfoTotal(AfftectedComponentLocator, ThisDevice, affectedItems);
            int affectedQty = affectedInfoTotal.Int32Qty;

            // check for minimum qty of affected component group, 
            // if not met, then return a failure.
            if (affectedInfoTotal.Int32Qty < Minimum)
            {
                // The candidates serve both for the ignore test and as the source of the add list.
                IEnumerable<CandidateOption> availableCandidateOptions = AfftectedComponentLocator.GetCandidateOptions(ThisDevice);
                if (availableCandidateOptions != null && availableCandidateOptions.Any())
                {
                    // if all the candidate options in the affected-group start with "-" then the user can no prevent a negative rule violation
                    // return 1 to ignore the rule in such scenarios
                    if (availableCandidateOptions.All(cur => cur.ShouldBeIgnored))
                    {
                        return 1;
                    }
                }
                // Default message, replaced below when AppendToAddList supplies its own.
                string errorMsg = Utils.GetMinForDependencyErrorMessage(AfftectedComponentLocator.GroupName, ConditionComponentLocator.GroupName);
                if (availableCandidateOptions != null)
                {
                    string newErrorMsg = null;
                    bool isComplete = false;
                    // For a single-product group, the product already present is passed along so
                    // the add list can use it.
                    int? productID = Utils.GetExistingProductIDForSingleProduct(affectedItems, AfftectedComponentLocator);
                    // The shortfall is recorded as the failed quantity and requested in the add
                    // list; e.g. Minimum 3 with a total of 1 gives 2.
                    this.SetFailedQtyForAddList(Minimum - affectedInfoTotal.Int32Qty);
                    Utils.AppendToAddList(this, ThisDevice, availableCandidateOptions, Minimum - affectedInfoTotal.Int32Qty, productID, AfftectedComponentLocator.IsSingleProduct, ref newErrorMsg, ref isComplete);
                    if (newErrorMsg != null)
                    {
                        errorMsg = newErrorMsg;
                    }
                }
                SetErrorMsg(errorMsg);
                SetRuleTitle(errorMsg);

                // The rule fails here whatever isComplete holds after the add list is built.
                return -1;
            }

            // if max-qty is defined for affected items
            if (affectedInfoTotal.DoubleQty > Maximum && Maximum > 0)
            {
                // get the error msg to display
                string maxErrormsg = Utils.GetMaxForDependencyErrorMessage(Maximum, AfftectedComponentLocator.GroupName, ConditionComponentLocator.GroupName);
                // Uses MaxRule's shared helper with a prepared message; it sets the message and
                // title, records the excess and queues removals of affected devices.
                MaxRule.HandleRemoveListsForMaxRules(affectedItems, AfftectedComponentLocator, Maximum, this, affectedInfoTotal, maxErrormsg);
                
                return -1;
            }

            // if the factor is not defined
            if (factor < 1)
            {
                // Min and max have already passed, so without a factor nothing is left to check.
                return 1;
            }

            // gizmo is 0, then the rule is passed
            affectedQty = affectedInfoTotal.Int32Qty;
            // An empty affected group with no minimum passes even when condition items exist.
            if (affectedQty == 0 && this.Minimum == 0)
            {
                return 1;
            }

            string factorErrorMessage = Utils.GetFactorErrorMessage(factor, ConditionComponentLocator.GroupName, AfftectedComponentLocator.GroupName);
            List<Device> conditionList = new List<Device>();
            // GetOMStatistics fills the list and returns per-unit-of-measure quantities in
            // QtyPerUOM; a null result gives a null map, which PreTestMixed treats as having no
            // month or year units.
            UOMStatistics conditionStatistics = ConditionComponentLocator.GetOMStatistics(ThisDevice, conditionList);
            List<Device> affectedList = new List<Device>();
            UOMStatistics affectedStatistics = AfftectedComponentLocator.GetOMStatistics(ThisDevice, affectedList);
            bool hasMonth = false, hasYear = false;
            // When the condition group uses MTH or YR, condQty is replaced by its total in months,
            // e.g. 2 YR plus 3 MTH becomes 27. A mix with other units fails and queues every
            // condition device for removal.
            int convertCondQty = PreTestMixed(conditionList, conditionStatistics?.QtyPerUOM, out hasMonth, out hasYear, ref condQty);
            if (convertCondQty != 1)
            {
                return convertCondQty;
            }
            bool hasMonth2 = false, hasYear2 = false;
            // Same conversion for the affected group; on a mix, its devices are the ones queued
            // for removal.
            int convertAffecQty = PreTestMixed(affectedList, affectedStatistics?.QtyPerUOM, out hasMonth2, out hasYear2, ref affectedQty);
            if (convertAffecQty != 1)
            {
                return convertAffecQty;
            }

            // testing if fewer than the required number of gizmos are ordered with the widgets
            if (condQty * factor > affectedQty)
            {
                // Example: 2 condition units with Factor 3 need 6 affected units; with 4 present,
                // diff below is 2.
                IEnumerable<CandidateOption> availableCandidateOptions = AfftectedComponentLocator.GetCandidateOptions(ThisDevice);

                // If availableCandidateOptions are all negative, eg. "-1", "-2", "-3", "-4", then the remove rule will handle it.
                if (availableCandidateOptions != null && availableCandidateOptions.Any())
                {
                    if (availableCandidateOptions.All(cur => cur.ShouldBeIgnored))
                    {
                        return 1;
                    }
                }
                // counting the difference that needs to be added
                var diff = condQty * factor - affectedQty;
                if (availableCandidateOptions != null)
                {
                    // creating the 'addList'
                    string erorrMsg = null;
                    bool isComplete = false;
                    int? productID = Utils.GetExistingProductIDForSingleProduct(affectedItems, AfftectedComponentLocator); 
                    // When the condition group was counted in months or years, the shortfall is in
                    // months, so candidates are first narrowed by unit of measure through
                    // FilterUom.
                    if (hasMonth | hasYear)
                    {
                        // FilterUom is applied with "YR", and candidates left without product ids
                        // are dropped.
                        var monthCandidate = availableCandidateOptions.Select(cur => Utils.FilterUom(cur, affectedStatistics?.UOMsPerIds, "YR")).Where(cur => cur.ComponentProductIds != null && cur.ComponentProductIds.Any());
                        if (monthCandidate.Any())
                        {
                            // Integer division: a diff of 30 requests 2, while a diff under 12
                            // requests nothing and only the error is set.
                            if (diff / 12 > 0)
                            {
                                SetFailedQtyForAddList(diff / 12);
                                Utils.AppendToAddList(this, ThisDevice, monthCandidate, diff / 12, productID, AfftectedComponentLocator.IsSingleProduct, ref erorrMsg, ref isComplete);
                            }
                        }
                        else
                        {
                            // Used when no candidate survives the first filter: candidates are
                            // filtered with "MTH" and the full month shortfall is requested.
                            var yearCandidate = availableCandidateOptions.Select(cur => Utils.FilterUom(cur, affectedStatistics?.UOMsPerIds, "MTH")).Where(cur => cur.ComponentProductIds != null && cur.ComponentProductIds.Any());
                            if (yearCandidate.Any())
                            {
                                SetFailedQtyForAddList(diff);
                                Utils.AppendToAddList(this, ThisDevice, yearCandidate, diff, productID, AfftectedComponentLocator.IsSingleProduct, ref erorrMsg, ref isComplete);
                            }
                        }
                    }
                    else
                    {
                        // Without month or year units, the raw shortfall condQty * factor -
                        // affectedQty is both recorded and requested.
                        SetFailedQtyForAddList(condQty * factor - affectedQty);
                        Utils.AppendToAddList(this, ThisDevice, availableCandidateOptions, condQty * factor - affectedQty, productID, AfftectedComponentLocator.IsSingleProduct, ref erorrMsg, ref isComplete);
                    }
                }
                SetErrorMsg(factorErrorMessage);
                SetRuleTitle(factorErrorMessage);

                // creating the remove list
                // Remove all the Cond Components
                foreach (var device in condItems)
                {
                    // Besides the add list, every condition device is queued for removal of its
                    // whole quantity.
                    AppendToRemoveList(device, device.Int32Quantity);
                }
                return -1;
            }

            // if the number of gizmos allowed for number of widgets is less
            // then not allowed, removing gizmos
            if (condQty * factor < affectedQty)
            {
                SetErrorMsg(factorErrorMessage);
                SetRuleTitle(factorErrorMessage);
                // convert follows the affected group's units, since affectedQty is in months when
                // those units were converted.
                bool convert = hasMonth2 | hasYear2;
                // create the removeList.
                foreach (var cur in affectedItems)
                {
                    string uom2 = Utils.GetUom(cur);
                    // The surplus is the same for every device and is queued on each one rather
                    // than split; e.g. 6 required against 30 present gives 24.
                    var diff2 = affectedQty - condQty * factor;
                    // A YR device has the month surplus turned into years by integer division,
                    // e.g. 24 becomes 2.
                    if (convert && uom2 != null && uom2 == "YR")
                    {
                        diff2 = diff2 / 12;
                    }
                    if (diff2 == 0)
                    {
                        // A surplus under 12 on a YR device rounds to 0, so at least one unit is
                        // still queued.
                        diff2 = 1;
                    }
                    AppendToRemoveList(cur, diff2);
                }
                return -1;
            }

            // Reached only when condQty * factor equals affectedQty.
            return 1;
        }

        /// <summary>
        /// Sums a unit-of-measure map in months: YR entries count 12 each and every other key
        /// counts as is, e.g. {YR:1, MTH:5} gives 17.
        /// </summary>
        private int GetQtyInMonth(Dictionary<string, int> map)
        {
            int qty = 0;
            foreach (var cur in map)
            {
                if (cur.Key == "YR")
                {
                    qty += (cur.Value * 12);
                }
                else
                {
                    qty += cur.Value;
                }
            }
            return qty;
        }

        /// <summary>
        /// Returns -1 when MTH or YR appear together with any other unit, after setting message,
        /// title and full removals on the given list. Otherwise it returns 1 and, when month or
        /// year units exist, replaces qty with the month total. The out flags report which of MTH
        /// and YR are present.
        /// </summary>
        private int PreTestMixed(List<Device> conditionList1, Dictionary<string, int> map, out bool bHasMonth, out bool bHasYear, ref int qty)
        {
            bHasMonth = map != null && map.ContainsKey("MTH");
            bHasYear = map != null && map.ContainsKey("YR");
            var otherThanMYList = map != null ? map.Where(cur => cur.Key != "MTH" && cur.Key != "YR") : null;
            // Mixed
            if ((bHasMonth | bHasYear) && otherThanMYList != null && otherThanMYList.Any())
            {
                string errorMsg = "Items with different unit of measure are not allowed.";
                SetErrorMsg(errorMsg);
                SetRuleTitle(errorMsg);
                // Remove all the Cond Components
                foreach (var device in conditionList1)
                {
                    AppendToRemoveList(device, device.Int32Quantity);
                }
                return -1;
            }
            // Cnovert Month and Year
            if (map != null && (bHasMonth | bHasYear))
            {
                // Only here is qty changed; with no MTH or YR key the caller's count is left as it
                // was.
                qty = GetQtyInMonth(map);
            }
            return 1;
        }

        /// <summary>
        /// Marks each option that would break the rule if one more unit were added: it gets a
        /// failed descriptor, IsValid false and a message. The method always returns true, and
        /// unit-of-measure conversion is not applied here.
        /// </summary>
        public override bool CheckOptions(List<Option> options)
        {
            // check for null checks
            if (this.ConditionComponentLocator == null || this.AfftectedComponentLocator == null || options == null)
            {
                return true;
            }

            // preprocessing the data for later check
            int factor = Factor;
            List<Device> condItems = new List<Device>();
            int condQty = Utils.GetQtyInfoTotal(ConditionComponentLocator, ThisDevice, condItems).Int32Qty;
            if (condQty == 0 && condItems.Count == 0)
            {
                return true;
            }

            List<Device> affectedItems = new List<Device>();
            int affectedQty = Utils.GetQtyInfoTotal(AfftectedComponentLocator, ThisDevice, affectedItems).Int32Qty;
            foreach (var option in options)
            {
                // checking for max-qty
                if (AfftectedComponentLocator.IsMatch(option) && Maximum > 0 && affectedQty + 1 > Maximum)
                {
                    option.AddFailedRuleDescriptor(this.GetType().Name);
                    option.IsValid = false;
                    option.ErrorMessages = new string[] { Utils.GetMaxForDependencyErrorMessage(Maximum, AfftectedComponentLocator.GroupName, ConditionComponentLocator.GroupName) }.ToList();
                }
                // checking for factor
                else if (factor >= 1)
                {
                    string errorMsg = Utils.GetFactorErrorMessage(factor, ConditionComponentLocator.GroupName, AfftectedComponentLocator.GroupName);

                    // check for QtyInCondGroup upon affected GroupComponent
                    if (ConditionComponentLocator.IsMatch(option) && (condQty + 1) * factor > affectedQty)
                    {
                        option.AddFailedRuleDescriptor(this.GetType().Name);
                        option.IsValid = false;
                        option.ErrorMessages = new string[] { errorMsg }.ToList();
                    }
                    else if (AfftectedComponentLocator.IsMatch(option) && condQty * factor < affectedQty)
                    {
                        option.AddFailedRuleDescriptor(this.GetType().Name);
                        option.IsValid = false;
                        option.ErrorMessages = new string[] { errorMsg }.ToList();
                    }
                }
            }
            return true;
        }
    }
}

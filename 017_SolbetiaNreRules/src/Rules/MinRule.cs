/*
 * Enforces a lower bound Qty on a component group's total quantity. On a shortfall, the static
 * Evaluate builds an add list from the group's candidate options. It then fails unless every
 * candidate is marked to be ignored or the add list reports completion. CheckOptions raises each
 * matching option's minimum allowed quantity to the remaining shortfall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solbetia.NreRules.Locators;
using NreAPI;
using ElterixAPI;

namespace Solbetia.NreRules.Rules
{
    public class MinRule : QtyRule
    {
      
        private IComponentLocator locator;

        public MinRule(Context.RuleContext ruleContext, IComponentLocator locator)
            : base(ruleContext)
        {
            this.locator = locator;
        }
     
        public override int Evaluate()
        {
            // The fresh list is filled by GetQtyInfoTotal with the group's existing devices.
            return Evaluate(new List<Device>(), this.locator, this.Qty, this);
        }

        public static int Evaluate(List<Device> existingItems, IComponentLocator locator, int Qty, NreAPI.Rule baseRule)
        {
            // get the quantity of the alloted devices.
            int existQty = Utils.GetQtyInfoTotal(locator, baseRule.ThisDevice, existingItems).Int32Qty;

            if (existQty < Qty)
            {
                IEnumerable<CandidateOption> availableCandidateOptions = locator.GetCandidateOptions(baseRule.ThisDevice);
                if (availableCandidateOptions != null && availableCandidateOptions != null && availableCandidateOptions.Any())
                {
                    // if all the candidate options in this group start with "-" then the user can no prevent a negative rule violation
                    // return 1 to ignore the rule in such scenarios
                    if (availableCandidateOptions.All(cur => cur.ShouldBeIgnored))
                    {
                        return 1;
                    }
                }

                string ErrorMessage = Utils.GetErrorMessageMinRule(Qty, existQty, locator.GroupName);
                int? prodId = Utils.GetExistingProductIDForSingleProduct(existingItems, locator);
                string newErrorMessage = null;
                bool isComplete = false;
                // removeQty holds the quantity asked of the add list: the full shortfall when
                // there is exactly one candidate or the group is single-product, else 1; e.g. Qty
                // 4 with 1 present asks for 3 or for 1.
                int removeQty = ((availableCandidateOptions != null && availableCandidateOptions.Count() == 1) || (locator != null && locator.IsSingleProduct)) ? Qty - existQty : 1;
                // When the only candidate already lists the product present in the group, that id
                // is moved to the front of its ComponentProductIds and the rest keep their order.
                if (prodId != null && availableCandidateOptions != null && availableCandidateOptions.Count() == 1 && availableCandidateOptions.FirstOrDefault() != null && availableCandidateOptions.FirstOrDefault().ComponentProductIds != null && availableCandidateOptions.FirstOrDefault().ComponentProductIds.Contains(prodId.Value))
                {
                    int[] remain = availableCandidateOptions.FirstOrDefault().ComponentProductIds.ToArray();
                    availableCandidateOptions.FirstOrDefault().ComponentProductIds = new int[] { prodId.Value }.Union(remain.Where(cur =>cur != prodId.Value)).ToArray();
                }
                // The failed quantity is always the full shortfall, even when only 1 is requested.
                baseRule.SetFailedQtyForAddList(Qty - existQty);
                Utils.AppendToAddList(baseRule, baseRule.ThisDevice, availableCandidateOptions, removeQty, prodId, locator != null && locator.IsSingleProduct, ref newErrorMessage, ref isComplete);
                // AppendToAddList may report the shortfall as fully handled, in which case the
                // rule passes.
                if( isComplete)
                {
                    return 1;
                }
                if (newErrorMessage != null)
                {
                    ErrorMessage = newErrorMessage;
                }
                baseRule.SetErrorMsg(ErrorMessage);
                baseRule.SetRuleTitle(ErrorMessage);
                return -1;
            }

            return 1;
        }

        public override bool CheckOptions(List<Option> options)
        {
            int existQty = Utils.GetQtyInfoTotal(this.locator, ThisDevice, null).Int32Qty;
            int interval = 1;
            foreach (var option in options)
            {
                if (locator.IsMatch(option))
                {
                    // Never lowers an existing minimum; when Qty is at or below the existing total
                    // the difference is zero or negative and the value stays.
                    option.MinimumQuantityAllowed = Math.Max(option.MinimumQuantityAllowed, (Qty - existQty) / interval);
                }
            }
            return true;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Solbetia.NreRules.Locators;
using NreAPI;

namespace Solbetia.NreRules.Rules
{
    /// <summary>
    /// Checks on the products in a group to make sure that only one product is present in the group
    /// </summary>
    public class SingleProductRule : RuleBase
    {
        private IComponentLocator locator;

        public SingleProductRule(Context.RuleContext ruleContext, IComponentLocator locator)
            : base(ruleContext)
        {
            this.locator = locator;
        }

        public override int Evaluate()
        {
            List<Device> items = new List<Device>();
            Utils.GetQtyInfoTotal(this.locator, ThisDevice, items);
            // we require atleast one item to exist in the group, otherwise return "Ok"
            if (items.Any())
            {
                // Items are grouped by ProductID, so several lines of the same product are
                // allowed. Two different products make the rule fail.
                if (items.GroupBy(cur => cur.ProductID).Count() > 1)
                {
                    string errorMessage = Utils.GetSingleProductErrorMsg(locator.GroupName);
                    SetErrorMsg(errorMessage);
                    SetRuleTitle(errorMessage);
                    foreach (var device in items)
                    {
                        // Each item is offered for removal 1 at a time, leaving the user to choose
                        // which product stays.
                        AppendToRemoveList(device, 1);
                    }
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            return 1;
        }
    }
}

/*
 * Rule that asks SearchComponentHelper for devices violating the parent-by-quantity and
 * second-level option class constraint. It queues each one for removal at its full quantity and
 * returns -1 when any are found, otherwise 1.
 */
using Solbetia.NreRules.Context;
using System.Linq;

namespace Solbetia.NreRules.Rules
{
    public class AvoidParentByQuantityAndOptionClassSecondLevelViolated : RuleBase
    {
        public AvoidParentByQuantityAndOptionClassSecondLevelViolated(RuleContext ruleContext)
            : base(ruleContext)
        {

        }
        
        public override int Evaluate()
        {
            var toDrop = NreAPI.SearchComponentHelper.CollectParentByQuantityAndOptionClassSecondLevelViolated(ThisDevice);
            // A null result is treated the same as an empty one, so the rule passes.
            if (toDrop!=null && toDrop.Any())
            {
                string msg = "Configuration contains incorrectly selected products.";
                SetErrorMsg(msg);
                SetRuleTitle(msg);
                foreach (var d in toDrop)
                {
                    AppendToRemoveList(d, d.Int32Quantity);
                }
                return -1;
            }
            return 1;
        }
    }
}

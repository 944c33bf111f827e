/*
 * Base for rules limited by a single group quantity; MinRule and MaxRule read Qty as that limit.
 */
using Solbetia.NreRules.Locators;
using NreAPI;

namespace Solbetia.NreRules.Rules
{
    public class QtyRule : RuleBase
    {
        public QtyRule(Context.RuleContext ruleContext) : base(ruleContext)
        {
        }

        public int Qty
        {
            get;
            set;
        }
    }
}

/*
 * Common base for these rules: it keeps the rule context given at construction, and IsVreRule
 * returns true for every subclass.
 */
using System;
using Solbetia.NreRules.Context;
using NreAPI;

namespace Solbetia.NreRules.Rules
{
    public class RuleBase : Rule
    {
        internal RuleContext ruleContext = null;

        public RuleBase(RuleContext ruleContext)
        {
            this.ruleContext = ruleContext;
        }

        public override Boolean IsVreRule()
        {
            return true;
        }
    }
}

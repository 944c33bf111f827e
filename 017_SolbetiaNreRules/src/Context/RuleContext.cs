/*
 * Holds a set of product IDs shared by rule code, each ID once.
 */
using System.Collections.Generic;

namespace Solbetia.NreRules.Context
{
    public class RuleContext
    {
        public HashSet<int> minQtyProductID = new HashSet<int>();
    }
}

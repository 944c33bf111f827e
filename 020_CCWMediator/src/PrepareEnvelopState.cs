/*
 * Carries a CORETranslatorResponse together with an integer for each CCWLocationKey.
 */
using System.Collections.Generic;
using Solbetia.CiscoCORE.Translator.Contracts;

namespace CCWMediator
{
    public class PrepareEnvelopState
    {
        public CORETranslatorResponse Response { set; get; }
        public Dictionary<CCWLocationKey, int> FixedItems { set; get; }
    }
}

/*
 * Rebuilds a hierarchical configuration item from a stored request and response XML pair. Generate
 * parses both strings into a TranslatorStateHierarchical seeded with the initial response. It
 * optionally updates the root product type, then delegates generation. It returns null on empty
 * input or on any exception, which is written to the trace.
 */
using Solbetia.CiscoCORE.Translator.Contracts;
using System;
using System.Diagnostics;
using System.Xml.Linq;

namespace Solbetia.CiscoCORE.Translator.Implementation
{
    public class COREHierarchicalGenerator : CORETranslator
    {
        public COREHierarchicalGenerator(ICommunicator communicator, IApplicationLogger logger = null) : base(communicator, logger) 
        {
        }

        public ConfigCoreItemHierarchical Generate(string lastReqest, string lastResponse, CORETranslatorResponse intialResponse, bool bKeepProductType = false, ConfigTreeItem basicTree = null)
        {
            if (String.IsNullOrEmpty(lastReqest) || string.IsNullOrEmpty(lastResponse))
            {
                return null;
            }
            try
            {
                TranslatorStateHierarchical tstate = new TranslatorStateHierarchical(base.Communicator, intialResponse);
                tstate._selection = XDocument.Parse(lastReqest);
                tstate._currentTree = XDocument.Parse(lastResponse);
                if (bKeepProductType)
                {
                    tstate.UpdateRootProductType();
                }
                return tstate.GeneratateCoreItemHierarchical(basicTree);
            }
            catch(Exception ex)
            {
                // Parse or generation failures are only traced, so callers see the same null as
                // for empty input.
                Trace.Write(ex.ToString());
            }
            return null;
        }
    }
}

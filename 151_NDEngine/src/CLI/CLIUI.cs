/*
 * Declares how a parser exposes its basic CLI commands and its smart-match criteria to the UI.
 */
using System.Collections.Generic;
using CSAWrapper.Cli;

namespace NDEngine.CLI
{
    public interface ICLIUIBasicInfo
    {
        IEnumerable<UICLICommandInfo> GetBasicCommands();
    }

    public interface ICLIUIVendorInfo
    {
        CLISmartMatchCriteria SmartCriteriaForUI { get; }
    }
}

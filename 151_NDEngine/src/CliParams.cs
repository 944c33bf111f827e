/*
 * Holds CLI commands as CliAttrNode lists keyed by string.
 */
using NDCliClient;
using System.Collections.Generic;

namespace NDEngine
{
    public class CliParams
    {
        public Dictionary<string, List<CliAttrNode>> CliCommands { get; set; }
    }
}

/*
 * Pairs a command with its result text and a list of prefix and attribute nodes.
 */
using System.Collections.Generic;

namespace NDCliClient;

public class CliCommandResult
{
    public CliCommandResult(string command, string result, List<CliAttrNode> featuresPrefixesList)
    {
        Command = command;
        Result = result;
        // The list is always a new one, so a null argument gives an empty list and changes to the
        // caller's list later are not seen here.
        FeaturesPrefixes = new List<CliAttrNode>();
        if (featuresPrefixesList != null)
        {
            FeaturesPrefixes.AddRange(featuresPrefixesList);
        }
    }

    public string Command { get; set; }
    public string Result { get; set; }
    public List<CliAttrNode> FeaturesPrefixes { get; set; }
}

/*
 * A data holder for one CLI command. It keeps the command text, a privileged flag, an attribute
 * name and the feature criteria that say which devices it applies to.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace CSAWrapper.Cli
{
    [DebuggerDisplay(@"Command <{Command}> IsPrivileged <{IsPrivileged}> FeaturesCount <{FeaturesCriteria.Count}>")]
    public class CliCommand
    {
        public string Command { get; set; }
        public bool IsPrivileged { get; set; }
        public string Description { get; set; }
        public string AttributeName { get; set; }
        public List<CliFeatureCriteria> FeaturesCriteria { get; set; }
        public bool IsActive { get; set; }
        public bool IsStoreToDisk { get; set; }

        public CliCommand()
        {
            IsActive = true;
            FeaturesCriteria = new List<CliFeatureCriteria>();
        }

        /// <summary>
        /// Both constructors leave IsActive true and FeaturesCriteria non-null. This one wraps the
        /// optional single criteria in a new list, so passing null gives an empty list rather than
        /// a null one; AttributeName is left for the caller to set.
        /// </summary>
        public CliCommand(string command, bool isPrivileged, CliFeatureCriteria lstFeaturesCriteria = null,
            string description = null)
        {
            IsActive = true;
            Command = command;
            IsPrivileged = isPrivileged;
            Description = description;
            FeaturesCriteria = new List<CliFeatureCriteria>();
            if (lstFeaturesCriteria != null)
            {
                FeaturesCriteria.Add(lstFeaturesCriteria);
            }
        }
    }
}

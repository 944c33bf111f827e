/*
 * Holds the editable CLI command list for a discovery configuration, a sorted catalog of system
 * commands, and the folder where CLI output is saved. The constructor wraps each configured
 * command in a CliCommandViewModel, and the collection handler gives each added row a Container
 * back-reference. It then builds the system catalog by merging commands filtered from the
 * configuration with those from the parsing compound, and deduplicates, filters and sorts that
 * list. Update writes the edited commands and the output folder back into a
 * DiscoveryConfiguration. HasErrors combines this model's own errors with those of every row, and
 * is re-raised after deletions.
 */
using CSAWrapper.Cli;
using NDEngine.CLI;
using NDEngine.General;
using NDEngine.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;

namespace NDUIApp.WPF.ViewModels
{
    public class CliCommandsViewModel : ViewModelBaseWithErrorNitification
    {
        /// <summary>
        /// Only items added to the instance created in the constructor get their Container set,
        /// because the collection handler is attached to that instance alone.
        /// </summary>
        public ObservableCollection<CliCommandViewModel> Commands { get; set; }
        public ObservableCollection<CliSystemCommand> SystemCommands { get; set; }

        private string cliCommandOutputFolderPath;

        /// <summary>
        /// Paired with IsSaveCLIOutput: Update writes this path back only while saving is enabled,
        /// and writes null otherwise.
        /// </summary>
        public string CLICommandOutputFolderPath
        {
            get
            {
                return cliCommandOutputFolderPath;
            }
            set
            {
                if (value != cliCommandOutputFolderPath)
                {
                    cliCommandOutputFolderPath = value;
                    RaisePropertiesChanged("CLICommandOutputFolderPath");
                }
            }
        }

        /// <summary>
        /// Each row is removed by reference, and Remove ignores rows that are not in the list.
        /// HasErrors is raised afterwards because errors on the removed rows no longer count.
        /// </summary>
        internal void DeleteMultipleRanges(List<CliCommandViewModel> rowsToDelete)
        {
            foreach (var item in rowsToDelete)
            {
                Commands?.Remove(item);
            }
            RaisePropertiesChanged("Commands");
            NotifyHasErrors();
        }

        private bool isSaveCLIOutput;

        /// <summary>
        /// Set true by SetCLIOutputDirectory only when the given directory exists.
        /// </summary>
        public bool IsSaveCLIOutput
        {
            get
            {
                return isSaveCLIOutput;
            }
            set
            {
                if (value !=  isSaveCLIOutput)
                {
                    isSaveCLIOutput = value;
                    RaisePropertiesChanged("IsSaveCLIOutput");
                }
            }
        }

        /// <summary>
        /// Handles only Add actions, so rows that arrive through a Replace action never get a
        /// Container.
        /// </summary>
        private void CollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (CliCommandViewModel item in e.NewItems)
                    {
                        item.Container = this;
                    }
                }

            }
        }

        /// <summary>
        /// The handler is subscribed before the configured commands are added, so those initial
        /// rows also receive their Container.
        /// </summary>
        public CliCommandsViewModel(DiscoveryConfiguration discoveryConfiguration)
        {
            Commands = new ObservableCollection<CliCommandViewModel>();
            Commands.CollectionChanged += CollectionChangedEventHandler;
            //Init with existing commands
            if (discoveryConfiguration?.CliCommandsList != null)
            {
                // Each command is wrapped with its first feature criterion, or with null when it
                // has none.
                foreach (var item in discoveryConfiguration?.CliCommandsList.Select(cur => new CliCommandViewModel(cur, cur?.FeaturesCriteria?.FirstOrDefault())))
                {
                    Commands.Add(item);
                }
            }

            SystemCommands = new ObservableCollection<CliSystemCommand>();
            // Makes one entry per command and per feature criterion that has SysObjIds, with the
            // OIDs joined by commas; prefix "DD" maps to area "CALTEVEX", "CDS" to "CSA", and
            // anything else to "Generic".
            IEnumerable<UICLICommandInfo> configuredCommands = CliState.GetFilteredAllCommandsByConfiguration(discoveryConfiguration)?.Select(c => c.FeaturesCriteria?.Where(c1 => c1.SysObjIdsList != null).Select(c1 => new UICLICommandInfo() { 
                Command = c.Command, 
                Vendor = ExtractVendor(c1), 
                OID = String.Join(",", c1.SysObjIdsList), 
                Area = (c1.FeaturePrefix == "DD") ? "CALTEVEX" 
                       : (c1.FeaturePrefix == "CDS")? "CSA": "Generic" }))?.SelectMany(c => c ?? Enumerable.Empty<UICLICommandInfo>());

            // Yields null when ParsingCompound.Inst is null, so the merge below then uses only the
            // configured commands.
            IEnumerable<UICLICommandInfo> parsedCommands = ParsingCompound.Inst?.GetUILists(discoveryConfiguration.ForceCLI);
            // Takes the union when both sources exist and otherwise falls back to whichever one is
            // non-null. The list stays null only when both are null.
            IEnumerable<UICLICommandInfo> list = (configuredCommands != null) ? ((parsedCommands != null) ? parsedCommands.Union(configuredCommands) : configuredCommands) : parsedCommands;
            if (list != null)
            {
                var comparer = new UICLICommandInfoComparer();
                var comparerEx = new UICLICommandInfoComparerEx();
                // Distinct treats entries as duplicates only when Area, Command, OID and Vendor
                // all match. Entries with a null Command or Vendor are dropped before sorting,
                // because the sort comparer calls CompareTo on both fields. The order is Vendor,
                // then Command: ("Cisco","show ver"), ("Juniper","dir"), ("Cisco","show run")
                // sorts to Cisco/show run, Cisco/show ver, Juniper/dir.
                list = list.Distinct(comparerEx)?.Where(c => c.Command != null && c.Vendor != null)?.OrderBy(c => c, comparer)?.ToList();
            }

            if (list != null)
            {
                foreach (var item in list)
                {
                    CliSystemCommand cmd = new CliSystemCommand() { CommandText = item.Command, Vendor = item.Vendor, OID = item.OID, Area = item.Area };
                    SystemCommands.Add(cmd);
                }
            }

            //Set directory
            var dirPath = discoveryConfiguration.CLICommandOutputFolderPath;
            // A missing or nonexistent folder falls back to the Personal folder, and saving is
            // turned off.
            SetCLIOutputDirectory(dirPath);
        }

        /// <summary>
        /// Maps the criterion's first sysObjectID to a vendor number and, if that number is
        /// nonzero, looks up its name. When no name is found, it uses the criterion's own Vendor.
        /// "CISCO" is rewritten as "Cisco". A null criterion or an empty OID list yields null
        /// unless the criterion names a vendor.
        /// </summary>
        static string ExtractVendor(CliFeatureCriteria fc)
        {
            string vendor = null;
            string firstSysOid = fc?.SysObjIdsList?.FirstOrDefault();
            if (!string.IsNullOrEmpty(firstSysOid))
            {
                long vendorNumber = Device.GetVendorNumberFromSysOID(firstSysOid);
                if (vendorNumber != 0)
                {
                    vendor = NDEngine.Discovery.NddbDal.GetVendorName(vendorNumber);
                }
            }
            if (string.IsNullOrEmpty(vendor))
            {
                vendor = fc?.Vendor;
            }
            if (vendor != null && vendor == "CISCO")
            {
                vendor = "Cisco";
            }
            return vendor;
        }

        class UICLICommandInfoComparer : IComparer<UICLICommandInfo>
        {
            public int Compare(UICLICommandInfo x, UICLICommandInfo y)
            {
                // Both x and y must have a non-null Vendor and Command. The filter in the
                // constructor ensures this before sorting.
                var first = x.Vendor.CompareTo(y.Vendor);
                if (first != 0)
                    return first;
                else
                    return x.Command.CompareTo(y.Command);
            }
        }

        /// <summary>
        /// The hash uses Command alone, which stays consistent with Equals because equal entries
        /// share a Command. A null Command hashes to 0.
        /// </summary>
        class UICLICommandInfoComparerEx : IEqualityComparer<UICLICommandInfo>
        {
            public bool Equals(UICLICommandInfo x, UICLICommandInfo y)
            {
                return x.Area == y.Area && x.Command == y.Command && x.OID == y.OID && x.Vendor == y.Vendor;
            }

            public int GetHashCode(UICLICommandInfo obj)
            {
                return obj.Command?.GetHashCode() ?? 0;
            }
        }

        /// <summary>
        /// True when CSA collection is switched on or the profile is Csa.
        /// </summary>
        static bool HadndleSystemCommands(DiscoveryConfiguration discoveryConfiguration)
        {
            return discoveryConfiguration.CollectCsa || discoveryConfiguration.Profile == Profiles.Csa;
        }


        /// <summary>
        /// Environment.SpecialFolder.Personal is the user's Documents folder on Windows.
        /// </summary>
        public void SetCLIOutputDirectory(string directoryPath)
        {
            
            if (!string.IsNullOrEmpty(directoryPath) && System.IO.Directory.Exists(directoryPath))
            {
                CLICommandOutputFolderPath = directoryPath;
                IsSaveCLIOutput = true;
            }
            else
            {
                CLICommandOutputFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                IsSaveCLIOutput = false;
            }
        }

        /// <summary>
        /// Replaces the configuration's command list with the Generate() result of each row. Rows
        /// whose Generate returns null are dropped rather than written as empty entries.
        /// </summary>
        public void Update(DiscoveryConfiguration discoveryConfiguration)
        {
            //Command List
            discoveryConfiguration?.CliCommandsList?.Clear();
            if (Commands != null)
            {
                IEnumerable<CliCommand> cliCommands = Commands.Select(cur => cur.Generate()).Where(cur => cur != null);
                if (cliCommands != null)
                {
                    foreach (var item in cliCommands)
                    {
                        discoveryConfiguration?.CliCommandsList.Add(item);
                    }
                }
            }

            discoveryConfiguration.CLICommandOutputFolderPath = (IsSaveCLIOutput ? CLICommandOutputFolderPath : null);
        }

        public override bool HasErrors
        {
            get
            {
                // Any single row with errors makes the whole list report errors.
                return base.HasErrors || Commands.Any(cur => cur.HasErrors);
            }
            set
            {
                base.HasErrors = value;
            }
        }

        /// <summary>
        /// Call this after a row's error state changes so that bindings on HasErrors re-read the
        /// combined value.
        /// </summary>
        public void NotifyHasErrors()
        {
            RaisePropertiesChanged("HasErrors");
        }
    }
}

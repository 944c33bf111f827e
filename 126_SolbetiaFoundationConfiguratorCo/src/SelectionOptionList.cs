/*
 * Groups selection options into one enumerable list node, with a single-selection switch, an
 * optional, mandatory or automatic status, and optional requirements. The list takes its physical
 * path from its first option. It reports itself as an OptionList node and enumerates by delegating
 * to Items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public class SelectionOptionList : SelectionItem, IEnumerable<SelectionOption>
    {
        bool isSingleSelection;

        [DataMember]
        public bool IsSingleSelection
        {
            get { return isSingleSelection; }
            set { isSingleSelection = value; }
        }

        OptionListStatus status;

        [DataMember]
        public OptionListStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        IEnumerable<SelectionOption> items;

        [DataMember]
        public IEnumerable<SelectionOption> Items
        {
            get { return items; }
            set { items = value; }
        }

        IEnumerable<Requirement> requirements;

        /// <summary>
        /// Unlike the other properties, Requirements has no DataMember attribute, so data-contract
        /// serialization leaves it out.
        /// </summary>
        public IEnumerable<Requirement> Requirements
        {
            get { return requirements; }
            set { requirements = value; }
        }

        /// <summary>
        /// requirements defaults to null and is stored as given.
        /// </summary>
        public SelectionOptionList(IList<SelectionOption> optionList, bool isSingleSelection = false
            , IEnumerable<Requirement> requirements = null)
        {
            this.Items = optionList;
            this.IsSingleSelection = isSingleSelection;
            // A path is only built when there is at least one option and the first one has a Path.
            // Only PhysicalPath is copied into a new ConfigurationPath, so later changes to the
            // option's path do not show up here.
            if (optionList != null && optionList.Count() > 0 && optionList.First().Path != null)
            {
                this.Path = new ConfigurationPath();
                this.Path.PhysicalPath = optionList.First().Path.PhysicalPath;
            }
            this.Requirements = requirements;
        }

        public override SelectionNodeType GetNodeType()
        {
            return SelectionNodeType.OptionList;
        }

        /// <summary>
        /// Enumeration reads the items field directly, so it throws if Items was left or set to
        /// null; the constructor accepts a null list.
        /// </summary>
        public IEnumerator<SelectionOption> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}

/*
 * Root row made by Generate from the first ConfigItem. It owns the flat list of all CCW child rows
 * and the list of unresolved rows. Its device comes from the validation result's Source rather
 * than sync keys. It returns a stored action status instead of deriving one, and it is the only
 * row reporting a total price.
 */
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace CCWMediator
{
    internal class RootApplyServicesItem : ApplyServicesItemCCW
    {
        /// <summary>
        /// Direct CCW children, those whose ParentID equals the root's curID, are merged with every
        /// unresolved row, because unresolved rows are only reachable from here. The result is null
        /// only when both parts are absent.
        /// </summary>
        public override IEnumerable<ApplyServicesItem> Children
        {
            get
            {
                var retVal = base.Children;
                if (retVal == null)
                {
                    retVal = this.unresolvedItems;
                }
                else
                {
                    if (this.unresolvedItems != null)
                    {
                        retVal = retVal.Union(this.unresolvedItems);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Example: part number "ABC" with a physical parent whose VendorID is not 88 and whose
        /// Name is not "SCOPE" becomes "ABC in " plus the parent's BOM instance name; otherwise it
        /// is unchanged.
        /// </summary>
        public override string PartNumber
        {
            get
            {
                var partNumber = base.PartNumber;

                var nreDevice = this.GetNreDevice();
                if (nreDevice != null && !string.IsNullOrEmpty(partNumber))
                {
                    var physParent = nreDevice.PhysicalParent;
                    if (physParent != null)
                    {
                        if (physParent.VendorID != 88 && physParent.Name != "SCOPE")
                        {
                            partNumber = string.Format("{0} in {1}", partNumber, physParent.GetInstanceNameForBOM());
                        }
                    }
                }
                return partNumber;
            }
        }

        public override ApplyServicesItemActionStatus ActionStatus
        {
            get
            {
                // Whatever has been stored in actionStatus; child rows that mirror the root read
                // this value.
                return this.actionStatus;
            }
        }

        /// <summary>
        /// Holds every CCW row in the tree, not just direct children; ApplyServicesItemCCW.Children
        /// filters it by ParentID.
        /// </summary>
        internal List<ApplyServicesItemCCW> children;

        internal List<ApplyServicesItem> unresolvedItems;

        public override NreAPI.Device GetNreDevice()
        {
            if (this.validateResult != null)
            {
                return this.validateResult.Source;
            }
            return null;
        }

        /// <summary>
        /// Sums ExtendedPrice over every ConfigItem in the result, including the root and any
        /// VCS-added items that got no row, then adds the unresolved rows' computed extended
        /// prices.
        /// </summary>
        public override decimal TotalPrice
        {
            get
            {
                if (this.validateResult == null || this.validateResult.ConfigItems == null)
                {
                    return decimal.Zero;
                }

                var TotalPrice = this.validateResult.ConfigItems.Sum(cur => cur.ExtendedPrice);
                if (this.unresolvedItems != null)
                {
                    TotalPrice += unresolvedItems.Sum(cur => cur.ExtendedPrice);
                }
                return TotalPrice;
            }
        }

        public override bool IsRoot
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// First service ConfigItem met during Generate, recorded whether or not it became a row.
        /// </summary>
        internal ConfigItem firstFoundService;

        internal ApplyServicesItemActionStatus actionStatus;


        /// <summary>
        /// Overridden to null, so the root never reports service preferences or duration even when
        /// its own ConfigItem is a service.
        /// </summary>
        protected override ConfigItem GetServiceItem()
        {
            return null;
        }
    }
}

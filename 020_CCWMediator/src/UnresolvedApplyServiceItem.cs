/*
 * A row for an unresolved device attached under the root because its physical parent maps to a
 * ConfigItem. Values come from the stored device resource. Quantity is precomputed by Generate,
 * and the row has no children.
 */
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using System;
using System.Collections.Generic;

namespace CCWMediator
{
    internal partial class UnresolvedApplyServiceItem : ApplyServicesItem
    {
        public override string PartNumber
        {
            get
            {
                if (this.nresource == null)
                {
                    return null;
                }
                return this.nresource.CatalogNum;
            }
        }

        public override IEnumerable<ApplyServicesItem> Children
        {
            get
            {
                return null;
            }
        }

        public override NreAPI.Device GetNreDevice()
        {
            return this.nresource;
        }

        internal decimal calcQty;

        /// <summary>
        /// curID of the ConfigItem that the device's physical parent mapped to.
        /// </summary>
        internal decimal parentID;

        public override decimal Qty
        {
            get
            {
                return this.calcQty;
            }
        }

        public override decimal ExtendedPrice
        {
            get
            {
                // Example: unit price 10 and calcQty 6 give 60.
                return this.UnitPrice * this.calcQty;
            }
        }

        /// <summary>
        /// Any exception from Convert.ToDecimal on the device price yields zero, which also makes
        /// ExtendedPrice zero.
        /// </summary>
        public override decimal UnitPrice
        {
            get
            {
                try
                {
                    return this.nresource != null ? Convert.ToDecimal(this.nresource.Price) : decimal.Zero;
                }
                catch
                {
                    return decimal.Zero;
                }
            }
        }
    }
}

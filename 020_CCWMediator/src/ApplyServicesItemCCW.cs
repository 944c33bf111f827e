/*
 * Wraps one ConfigItem from the validation result as a tree row. The hierarchy is rebuilt on each
 * read by filtering the root's flat child list on ParentID against this item's curID. The device
 * is looked up from the first sync key, while quantity and prices come straight from the
 * ConfigItem. Service rows, and rows with a direct service child, report the root's action status.
 */
using BeldeTia;
using Solbetia.CiscoCORE.Translator.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using ProductType = BeldeTia.ProductType;

namespace CCWMediator
{
    internal class ApplyServicesItemCCW : ApplyServicesItem
    {
        internal ConfigItem source;

        /// <summary>
        /// Returns a lazily evaluated query, so it reflects the root's list at enumeration time;
        /// null when root, list or source is missing. Unresolved rows never appear here, only under
        /// the root.
        /// </summary>
        public override IEnumerable<ApplyServicesItem> Children
        {
            get
            {
                if (this.rootItem == null || this.rootItem.children == null || this.source == null)
                {
                    return null;
                }
                return this.rootItem.children.Where(cur => cur.source != null && cur.source.ParentID == this.source.curID);
            }
        }

        public override string PartNumber
        {
            get
            {
                if (this.source == null)
                {
                    return string.Empty;
                }
                return this.source.PartNumber;
            }
        }

        public override string ID
        {
            get
            {
                // A found device wins; the composed form is used only for items without a usable
                // sync key.
                var baseID = base.ID;
                if (!string.IsNullOrEmpty(baseID))
                {
                    return baseID;
                }

                if (this.rootItem == null)
                {
                    return string.Empty;
                }

                if (this.source == null)
                {
                    return string.Empty;
                }

                // Example: root ID "42" and curID 7 give "RootID=42CCW=7", with no separator
                // between the parts.
                baseID= "RootID=" + this.rootItem.ID + "CCW=" + this.source.curID;

                return baseID;
            }
        }

        /// <summary>
        /// Only the first sync key is used; Convert.ToInt32 throws FormatException on a non-numeric
        /// key. Each call performs a fresh GetDevice lookup, and callers such as Source call this
        /// once per read.
        /// </summary>
        public override NreAPI.Device GetNreDevice()
        {
            NreAPI.Device retVal = null;
            if (this.source != null && this.source.SyncKeys != null && this.source.SyncKeys.Count >0)
            {   
                var devID = this.source.SyncKeys.FirstOrDefault();
                if (!string.IsNullOrEmpty(devID))
                {
                    retVal = NreAPI.Device.GetDevice(Convert.ToInt32(devID));
                }
            }
            return retVal;
        }

        public override decimal Qty
        {
            get
            {
                if (this.source == null)
                {
                    return decimal.Zero;
                }
                return this.source.Qty;
            }
        }

        public override decimal UnitPrice
        {
            get
            {
                if (this.source == null)
                {
                    return decimal.Zero;
                }
                return this.source.Price;
            }
        }

        public override decimal ExtendedPrice
        {
            get
            {
                if (this.source == null)
                {
                    return decimal.Zero;
                }

                return this.source.ExtendedPrice;
            }
        }

        public override bool IsService
        {
            get
            {
                return this.source != null && this.source.ProductType == ProductType.Service;
            }
        }

        /// <summary>
        /// Returns the source only for service products, so ProgramDescription, DurationInMonth and
        /// the other service properties are populated only on service rows.
        /// </summary>
        protected override ConfigItem GetServiceItem()
        {
            if (this.source == null)
            {
                return null;
            }
            if (this.source.ProductType == ProductType.Service)
            {
                return this.source;
            }
            return null;
        }

        /// <summary>
        /// A service row, or a row with at least one direct service child, mirrors the root's
        /// status; other rows, or rows without a root or source, fall back to the base INIT.
        /// </summary>
        public override ApplyServicesItemActionStatus ActionStatus
        {
            get
            {
                if (this.rootItem == null || this.source == null)
                {
                    return base.ActionStatus;
                }

                if (this.source.ProductType == ProductType.Service)
                {
                    return this.rootItem.ActionStatus;
                }
                if (this.rootItem.children?.Where(cur => cur.source != null && cur.source.ParentID == this.source.curID && cur.source.ProductType == ProductType.Service).FirstOrDefault() != null)
                {
                    return this.rootItem.ActionStatus;
                }
                return base.ActionStatus;
            }
        }
    }
}

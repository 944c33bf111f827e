/*
 * Wraps requirement devices that represent a row of fields. It gives cached access to the fields
 * by column name and switches their enabled and visible state together. AsRow wraps a device
 * without checking IsRow, which tests both the requirement flag and the row item type.
 */
using System.Collections.Generic;
using System.Linq;
using ElterixAPI;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class RowExtensions
    {
        private const string RowItemType = "ROW_FIELD";

        public static Row AsRow(this Device row)
        {
            return new Row(row);
        }

        public static Row AsRow(this DeviceDecorator row)
        {
            return new Row(row);
        }

        internal static bool IsRow(this Device row)
        {
            return row.IsRequirement() && row.GetItemType() == ItemType.ITEMTYPE_REQELEMENT_ROW;
        }
    }

    public class Row : Requirement
    {
        public Row(Device row) : base(row)
        {
        }

        internal Row(DeviceDecorator row) : this(row.TheDevice)
        {
        }

        /// <summary>
        /// Filled lazily by the indexer and kept for the life of this Row instance, so each AsRow
        /// call starts with an empty cache.
        /// </summary>
        private Dictionary<string, Field> FieldsCache { get; set; }

        public Field this[string ColumnName]
        {
            get
            {
                if (FieldsCache == null) FieldsCache = new Dictionary<string, Field>();

                if (!FieldsCache.ContainsKey(ColumnName))
                {
                    // The lookup runs once per column name, and later reads return the cached
                    // Field even if the device's sons change.
                    FieldsCache[ColumnName] = TheDevice.OneLevelFind(ColumnName).AsField();
                }
                return FieldsCache[ColumnName];
            }
        }

        public IEnumerable<Field> Fields
        {
            get { return TheDevice.GetSons(false).Cast<Device>().Select(fieldDevice => fieldDevice.AsField()); }
        }

        /// <summary>
        /// The getter reads the row device's own state, while the setter changes each field son
        /// individually rather than the row itself.
        /// </summary>
        public bool Enabled
        {
            get { return TheDevice.State == States.STATE_ENABLED; }
            set
            {
                if(value)
                    Enable();
                else
                    Disable();
            }
        }

        public void Disable()
        {
            foreach (var device in TheDevice.GetSons(false))
            {
                ((Device) device).AsField().Enabled = false;
            }
        }

        public void Enable()
        {
            foreach (var device in TheDevice.GetSons(false))
            {
                ((Device) device).AsField().Enabled = true;
            }
        }

        public void Hide()
        {
            foreach (var device in TheDevice.GetSons(false))
            {
                ((Device) device).AsField().Visible = false;
            }
        }       
    }
}

namespace ElterixAPI
{
    using System;
    using System.Data;

    /// <summary>
    /// A device's state in the host. The engine names are the ones NreAPI uses; the others are the
    /// names the GUI parts use for the same states. STA_NAME and STA_NAME_S are the states of a
    /// device being added or copied (its name still being given).
    /// </summary>
    public enum States
    {
        ELTERIX_STATE_ENABLED = 0,
        ELTERIX_STATE_DISABLED = 1,
        ELTERIX_STATE_HIDDEN = 2,
        STA_NAME = 3,
        STA_NAME_S = 4,
        STATE_NORMAL = ELTERIX_STATE_ENABLED,
        STA_0 = ELTERIX_STATE_ENABLED,
        Enabled = ELTERIX_STATE_ENABLED,
        Disabled = ELTERIX_STATE_DISABLED,
        Hidden = ELTERIX_STATE_HIDDEN,
        STATE_ENABLED = ELTERIX_STATE_ENABLED,
        READ_ONLY = ELTERIX_STATE_DISABLED,
        HIDDEN = ELTERIX_STATE_HIDDEN,
        STATE_HIDE = ELTERIX_STATE_HIDDEN
    }

    public partial class IDevice
    {
        /// <summary>
        /// The product id of the device's library item; 0 with no native device.
        /// </summary>
        public unsafe int ID
        {
            get
            {
                ElterixDevice* actualObject = (ElterixDevice*)GetActualObject();
                if (actualObject == null)
                {
                    return 0;
                }
                int id = Module1.ELTERIXDevice_GetID(actualObject);
                GC.KeepAlive(this);
                return id;
            }
        }

        /// <summary>
        /// The device's index in its project; 0 with no native device.
        /// </summary>
        public unsafe int Index
        {
            get
            {
                ElterixDevice* actualObject = (ElterixDevice*)GetActualObject();
                if (actualObject == null)
                {
                    return 0;
                }
                int index = Module1.ELTERIXDevice_GetIndex(actualObject);
                GC.KeepAlive(this);
                return index;
            }
        }

        public virtual unsafe States State
        {
            get
            {
                ElterixDevice* actualObject = (ElterixDevice*)GetActualObject();
                if (actualObject == null)
                {
                    return States.ELTERIX_STATE_ENABLED;
                }
                States state = (States)Module1.ELTERIXDevice_GetState(actualObject);
                GC.KeepAlive(this);
                return state;
            }
            set
            {
                ElterixDevice* actualObject = (ElterixDevice*)GetActualObject();
                if (actualObject != null)
                {
                    Module1.ELTERIXDevice_SetState(actualObject, (int)value);
                    GC.KeepAlive(this);
                }
            }
        }

        /// <summary>
        /// The device of the open project with this index, or null when there is none.
        /// </summary>
        public static unsafe IDevice GetIDevice(int index)
        {
            ElterixDevice* device = Module1.ELTERIXDevice_GetByIndex(index);
            return (device != null) ? new IDevice(device) : null;
        }

        /// <summary>
        /// Sons attached inside the device and sons placed under it, wrapped by this device's
        /// creator. Without a native device the collection is empty.
        /// </summary>
        public unsafe Collection GetPhysicalAndLogicalSons()
        {
            ElterixDevice* actualObject = (ElterixDevice*)GetActualObject();
            NXICollection* sons = (actualObject != null) ? Module1.ELTERIXDevice_GetPhysicalAndLogicalSons(actualObject) : null;
            GC.KeepAlive(this);
            return new Collection(sons, GetObjectCreator(), true);
        }

        /// <summary>
        /// The optional values as caption/value pairs, read from the "Caption" and "Value" columns
        /// when the table has them, else from its first column. Null without a table.
        /// </summary>
        public virtual OptionalValue[] OptionalValuesArrayEx
        {
            get
            {
                DataTable table = OptionalValuesTable;
                if (table == null)
                {
                    return null;
                }
                OptionalValue[] values = OptionalValue.CreateArray(table.Rows.Count);
                int captionColumn = table.Columns.Contains("Caption") ? table.Columns.IndexOf("Caption") : 0;
                int valueColumn = table.Columns.Contains("Value") ? table.Columns.IndexOf("Value") : captionColumn;
                for (int i = 0; i < values.Length; i++)
                {
                    values[i].Caption = Convert.ToString(table.Rows[i][captionColumn]);
                    values[i].Value = Convert.ToString(table.Rows[i][valueColumn]);
                }
                return values;
            }
            // Kept as a "Caption"/"Value" table; null clears the optional values.
            set
            {
                DataTable table = null;
                if (value != null)
                {
                    table = new DataTable();
                    table.Columns.Add("Caption");
                    table.Columns.Add("Value");
                    foreach (OptionalValue v in value)
                    {
                        table.Rows.Add(v.Caption, v.Value);
                    }
                }
                SetOptionalValuesTable(table);
            }
        }

        /// <summary>
        /// Wraps a property with the creator the derived device supplies; null when the device has
        /// no such property or no property creator.
        /// </summary>
        protected unsafe ElterixObject GetPropertyInternalInt(int nPropID)
        {
            return GetPropertyInternal(nPropID, null);
        }

        protected unsafe ElterixObject GetPropertyInternalString(string strPropName)
        {
            return GetPropertyInternal(0, strPropName);
        }

        protected virtual IObjectCreator GetPropertyCreator()
        {
            return null;
        }

        private unsafe ElterixObject GetPropertyInternal(int nPropID, string strPropName)
        {
            ElterixDevice* actualObject = (ElterixDevice*)GetActualObject();
            IObjectCreator creator = GetPropertyCreator();
            if (actualObject == null || creator == null)
            {
                return null;
            }
            NXIBase* property = Module1.ELTERIXDevice_GetProperty(actualObject, nPropID, strPropName);
            GC.KeepAlive(this);
            return (property != null) ? (ElterixObject)creator.Create(property) : null;
        }

        protected object GetPropertyValueInternal(int nPropID)
        {
            return GetPropertyValue(nPropID, null);
        }

        protected object GetPropertyValueInternal(string strPropName)
        {
            return GetPropertyValue(0, strPropName);
        }

        private unsafe object GetPropertyValue(int nPropID, string strPropName)
        {
            ElterixDevice* actualObject = (ElterixDevice*)GetActualObject();
            if (actualObject == null)
            {
                return null;
            }
            object value = Module1.ELTERIXDevice_GetPropertyValue(actualObject, nPropID, strPropName);
            GC.KeepAlive(this);
            return value;
        }

        /// <summary>
        /// The ElterixAPI context of the device: made when create is 1, else null until made.
        /// </summary>
        internal unsafe EvreNexContextImpl* GetEvreNexContent(int create)
        {
            ElterixDevice* actualObject = (ElterixDevice*)GetActualObject();
            if (actualObject == null)
            {
                return null;
            }
            EvreNexContextImpl* context = Module1.ELTERIXDevice_GetContext(actualObject, create);
            GC.KeepAlive(this);
            return context;
        }
    }
}

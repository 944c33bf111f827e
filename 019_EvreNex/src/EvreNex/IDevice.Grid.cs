namespace ElterixAPI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The device members the grid parts (WelveZo's data sources, AlveRel's grid) use: the tree a
    /// table shows (a device's row, a row's cells, the parents between them), and a field device's
    /// caption, value, item type, optional values, help texts and colours. A device without the
    /// answer (no native device, not a field) gives null, false or 0.
    /// </summary>
    public partial class IDevice
    {
        /// <summary>
        /// Devices are hashed by index, to match Equals: a device found again through another
        /// wrapper is the same key in a dictionary.
        /// </summary>
        public override int GetHashCode()
        {
            return Index;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IDevice);
        }

        private unsafe ElterixDevice* Native
        {
            get { return (ElterixDevice*)GetActualObject(); }
        }

        private unsafe Collection Wrap(NXICollection* list)
        {
            GC.KeepAlive(this);
            return list == null ? null : new Collection(list, new IDeviceCreator(), true);
        }

        /// <summary>
        /// The device above this one in the table's tree: a cell's row, a row's device, a device's
        /// parent. A new wrapper on each read; null at the top.
        /// </summary>
        public unsafe IDevice cliParent
        {
            get
            {
                ElterixDevice* p = Native;
                ElterixDevice* parent = p == null ? null : Module1.ELTERIXDevice_GetCliParent(p);
                GC.KeepAlive(this);
                return parent == null ? null : new IDevice(parent);
            }
        }

        /// <summary>The cells of a row device, one per column of its table; null for other devices.</summary>
        public unsafe Collection GetCustomizedFields()
        {
            ElterixDevice* p = Native;
            return p == null ? null : Wrap(Module1.ELTERIXDevice_GetCustomizedFields(p));
        }

        /// <summary>The column (field definition) devices of the table the device shows; null when none.</summary>
        public unsafe Collection GetFieldsDefinition()
        {
            ElterixDevice* p = Native;
            return p == null ? null : Wrap(Module1.ELTERIXDevice_GetFieldsDefinition(p));
        }

        /// <summary>The row devices of the table the device shows; null when none.</summary>
        public unsafe Collection GetFields()
        {
            ElterixDevice* p = Native;
            return p == null ? null : Wrap(Module1.ELTERIXDevice_GetFields(p));
        }

        /// <summary>The sons attached inside the device; empty without a native device.</summary>
        public unsafe Collection GetCliPhysicalSons()
        {
            ElterixDevice* p = Native;
            NXICollection* sons = p == null ? null : Module1.ELTERIXDevice_GetPhysicalSons(p);
            GC.KeepAlive(this);
            return new Collection(sons, GetObjectCreator(), true);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsPhysical()
        {
            ElterixDevice* p = Native;
            bool result = p != null && Module1.ELTERIXDevice_IsPhysical(p) != 0;
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool cliIsPhysical()
        {
            return IsPhysical();
        }

        // ---- a field's texts

        private unsafe string Text(int which)
        {
            ElterixDevice* p = Native;
            string text = p == null ? null : Module1.ELTERIXDevice_GetFieldText(p, which);
            GC.KeepAlive(this);
            return text;
        }

        /// <summary>A field's caption ('|' separates its lines); a device's name.</summary>
        public unsafe string ShortDescription
        {
            get
            {
                ElterixDevice* p = Native;
                string text = p == null ? null : Module1.ELTERIXDevice_GetShortDescription(p);
                GC.KeepAlive(this);
                return text;
            }
        }

        /// <summary>The header a field's column shows now; null when it has none of its own.</summary>
        public unsafe string ColumnHeaderText
        {
            get
            {
                ElterixDevice* p = Native;
                string text = p == null ? null : Module1.ELTERIXDevice_GetColumnHeaderText(p);
                GC.KeepAlive(this);
                return text;
            }
        }

        /// <summary>A field's key; a device's name.</summary>
        public unsafe string Name
        {
            get
            {
                ElterixDevice* p = Native;
                string text = p == null ? null : Module1.ELTERIXDevice_GetName(p);
                GC.KeepAlive(this);
                return text;
            }
        }

        /// <summary>
        /// A field's value as text (a checkbox "1"/"0", a date as DateTime.ToBinary). Setting it
        /// writes the device; a value the field does not take is left out.
        /// </summary>
        public unsafe string FieldValue
        {
            get
            {
                ElterixDevice* p = Native;
                string text = p == null ? null : Module1.ELTERIXDevice_GetFieldValue(p);
                GC.KeepAlive(this);
                return text;
            }
            set
            {
                ElterixDevice* p = Native;
                if (p != null) Module1.ELTERIXDevice_SetFieldValue(p, value);
                GC.KeepAlive(this);
            }
        }

        public string GetValue()
        {
            return FieldValue;
        }

        public string FieldHelp
        {
            get { return Text(0); }
        }

        public string FieldHyperlink
        {
            get { return Text(1); }
        }

        public string DynamicHelp
        {
            get { return Text(2); }
        }

        public string DynamicTitle
        {
            get { return Text(3); }
        }

        /// <summary>The type the column sorts by ("String", "Int", "Double", ...), or null for its own type.</summary>
        public string SortCompareType
        {
            get { return Text(4); }
        }

        /// <summary>The separator of a multi-select field's values, or null when it takes one value.</summary>
        public string MultiSelectSeparator
        {
            get { return Text(5); }
        }

        /// <summary>A custom field's module and class (the WPF control it shows); null for other fields.</summary>
        public string FieldModulePath
        {
            get { return Text(6); }
        }

        public string FieldClassName
        {
            get { return Text(7); }
        }

        // ---- a field's kind

        public unsafe ItemType GetItemType()
        {
            ElterixDevice* p = Native;
            ItemType type = p == null ? ItemType.ITEMTYPE_UNKNOWN : (ItemType)Module1.ELTERIXDevice_GetItemType(p);
            GC.KeepAlive(this);
            return type;
        }

        private unsafe bool Flag(int which)
        {
            ElterixDevice* p = Native;
            bool result = p != null && Module1.ELTERIXDevice_GetFieldFlag(p, which) != 0;
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsDateField()
        {
            return Flag(0);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsLargeText()
        {
            return Flag(1);
        }

        /// <summary>A dynamic column takes its header from the active row's field (DynamicTitle).</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsDynamicColumn()
        {
            return Flag(2);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool HasOptionalValues()
        {
            return Flag(3);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool HasFreeInput()
        {
            return Flag(4);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsOnlyFreeInput()
        {
            return Flag(5);
        }

        /// <summary>Whether leaving the field runs the engine's field-exit event.</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsNotifyEngine()
        {
            return Flag(6);
        }

        public bool SupportDuplicateValues
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return Flag(7); }
        }

        /// <summary>The values a field offers, in order; null when it offers none.</summary>
        public unsafe string[] OptionalValuesArray
        {
            get
            {
                ElterixDevice* p = Native;
                string[] values = p == null ? null : Module1.ELTERIXDevice_GetOptionalValuesArray(p);
                GC.KeepAlive(this);
                return values;
            }
        }

        /// <summary>The row of the optional values table picked in the field's drop-down; -1 for none.</summary>
        public unsafe int SelectedRowIndex
        {
            get
            {
                ElterixDevice* p = Native;
                int index = p == null ? -1 : Module1.ELTERIXDevice_GetSelectedRowIndex(p);
                GC.KeepAlive(this);
                return index;
            }
            set
            {
                ElterixDevice* p = Native;
                if (p != null) Module1.ELTERIXDevice_SetSelectedRowIndex(p, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>The column of the optional values table a multi-select field keeps, counted after its check column.</summary>
        public int ValueColumnIndex
        {
            get { return 1; }
        }

        /// <summary>The widest a static table's column may grow; 0 for no limit.</summary>
        public int MaxColumnWidth
        {
            get { return 0; }
        }

        // ---- a field's colours

        private unsafe Color FieldColor(int which)
        {
            ElterixDevice* p = Native;
            int argb = p == null ? 0 : Module1.ELTERIXDevice_GetFieldColor(p, which);
            GC.KeepAlive(this);
            return Color.FromArgb(argb);
        }

        /// <summary>The background of the field's cell.</summary>
        public Color RgbColor
        {
            get { return FieldColor(0); }
        }

        public bool HasRgbColor
        {
            get { return RgbColor.ToArgb() != 0; }
        }

        public Color ColumnHeaderColor1
        {
            get { return FieldColor(1); }
        }

        public Color ColumnHeaderColor2
        {
            get { return FieldColor(2); }
        }

        public bool HasColumnHeaderColor
        {
            get { return ColumnHeaderColor1.ToArgb() != 0; }
        }

        public Color FontColor
        {
            get { return FieldColor(3); }
        }

        public bool HasFontColor
        {
            get { return FontColor.ToArgb() != 0; }
        }

        // ---- the device in a grid

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsClrDefaultMenuItemEnabled(ConfigurationControlMenuItemType item)
        {
            ElterixDevice* p = Native;
            bool result = p != null && Module1.ELTERIXDevice_IsClrDefaultMenuItemEnabled(p, (int)item) != 0;
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ShowExpandCollapseAll()
        {
            ElterixDevice* p = Native;
            bool result = p != null && Module1.ELTERIXDevice_ShowExpandCollapseAll(p) != 0;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>The CLR menu commands the device's template adds to the grid's context menu.</summary>
        public List<MenuInfo> GetMenuInfoList()
        {
            return new List<MenuInfo>();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsMenuEnabled(MenuInfo menuInfo)
        {
            return menuInfo != null && menuInfo.MethodInfo != null;
        }

        /// <summary>The engine logs the changes made from this device on (for undo) until StopChangeLogging.</summary>
        public unsafe void StartChangeLogging()
        {
            ElterixDevice* p = Native;
            if (p != null) Module1.ELTERIXDevice_StartChangeLogging(p);
            GC.KeepAlive(this);
        }

        public static void StopChangeLogging()
        {
            Module1.ELTERIXDevice_StopChangeLogging();
        }

        /// <summary>A template device was dropped on the grid showing this device.</summary>
        public unsafe void HandleDropToControl()
        {
            ElterixDevice* p = Native;
            if (p != null) Module1.ELTERIXDevice_HandleDropToControl(p);
            GC.KeepAlive(this);
        }
    }
}

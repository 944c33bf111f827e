/*
 * Wraps a device as a combo box field that fills its option list from a collection. Three device
 * properties control the filling: the text used as the empty item, whether an empty item is shown,
 * and auto-fill. Each property is read once per instance and cached. With auto-fill on, zero or
 * one item fills the value directly and disables the box. Otherwise the options are attached in
 * order and the box is enabled.
 */
using System.Collections.Generic;
using System.Linq;

using NreAPI;

using ELTERIX.GARNOVEX.Foundation.ExtensionMethods;
using ELTERIX.GARNOVEX.Foundation.Constants;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class ComboBoxExtensions
    {
        //---------------------------------------------------

        public static ComboBox AsComboBox(this DeviceDecorator comboBox)
        {
            return new ComboBox(comboBox);
        }

        public static ComboBox AsComboBox(this Device comboBox)
        {
            return new ComboBox(comboBox);
        }
    }

    public class ComboBox : Field
    {
        private const string SetAsTextBox = "ElterixFreeInput";
        private const string DefaultEmptyValue = " ";
        private const string EmptyValuePropertyName = "GARNOVEX_Combobox_EmptyItemValue";
        private string _emptyValue = null;

        private const string EmptyItemPropertyName = "GARNOVEX_Combobox_HasEmptyItem";
        private bool? _hasEmptyItem = null;

        private const string AutoFillPropertyName = "GARNOVEX_Combobox_AutoFill";
        private bool? _autoFill = null;

        //---------------------------------------------------

        internal ComboBox(Device comboBox) : base(comboBox)
        {
        }

        internal ComboBox(DeviceDecorator comboBox) : this(comboBox.TheDevice)
        {
        }

        //---------------------------------------------------

        public void ClearItems(bool setAsTextBox = false)
        {
            // Existing options are removed first. The box then either becomes free text by
            // attaching the marker option, or is disabled.
            TheDevice.ClearOptionalValues();
            if (setAsTextBox)
            {
                TheDevice.Attach(SetAsTextBox);
            }
            else
            {
                Enabled = false;
            }
        }

        /// <summary>
        /// Returns an ItemSetType value cast to int: Clear, AutoFilled or Filled. The old options
        /// are always cleared first.
        /// </summary>
        public int SetItems<T>(ICollection<T> items)
        {
            TheDevice.ClearOptionalValues();

            if (IsAutoFill)
            {
                // Only counts 0 and 1 are handled here. For example, auto-fill with items {"A"}
                // sets Value to "A", disables the box and attaches no options. Two or more items
                // fall through to a normal fill.
                switch (items.Count)
                {
                    case 0:
                        Value = EmptyValue;
                        Enabled = false;
                        return (int)ItemSetType.Clear;
                    case 1:
                        Value = items.First().ToString();
                        Enabled = false;
                        return (int)ItemSetType.AutoFilled;
                }
            }

            // The empty item is attached first so it heads the list.
            if (HasEmptyItem)
            {
                TheDevice.Attach(EmptyValue);
            }

            foreach (var item in items)
            {
                var strItem = item.ToString();
                // This keeps the empty item from appearing twice. For example, with EmptyValue " "
                // and items {" ", "A"}, the list becomes " " then "A".
                if (strItem == EmptyValue && HasEmptyItem) continue;
                TheDevice.Attach(strItem);
            }

            Enabled = true;
            return (int)ItemSetType.Filled;
        }


        //---------------------------------------------------

        private string EmptyValue
        {
            get
            {
                // If the property is missing, this falls back to a single space. The result is
                // cached after the first read.
                if (_emptyValue == null)
                {
                    if (!TryGetPropertyValue(EmptyValuePropertyName, out _emptyValue))
                    {
                        _emptyValue = DefaultEmptyValue;
                    }
                }
                return _emptyValue;
            }
        }

        private bool HasEmptyItem
        {
            get
            {
                // A missing property means false. The result is cached, so changes to the device
                // property after the first read are not seen.
                if (_hasEmptyItem == null)
                {
                    bool hasEmptyItem;
                    if (!TryGetPropertyValue(EmptyItemPropertyName, out hasEmptyItem))
                    {
                        hasEmptyItem = false;
                    }
                    _hasEmptyItem = hasEmptyItem;
                }
                return (bool)_hasEmptyItem;
            }
        }

        private bool IsAutoFill
        {
            get
            {
                // A missing property means false, which makes SetItems always do a normal fill.
                if (_autoFill == null)
                {
                    bool autoFill;
                    if (!TryGetPropertyValue(AutoFillPropertyName, out autoFill))
                    {
                        autoFill = false;
                    }
                    _autoFill = autoFill;
                }
                return (bool)_autoFill;
            }
        }
    }
}

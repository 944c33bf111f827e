/*
 * Wraps a device as a form field. It exposes the raw value, typed reads of that value, and
 * enabled, visible or hidden state. Previous values are tracked in two properties, one textual and
 * one numeric. ResetOldValue records the current value in both. RollBackValue restores from the
 * textual one and then from the numeric one. The parent row and the dx name are cached per
 * instance, while the event and color are read on each access.
 */
using System;

using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class FieldExtensions
    {
        //---------------------------------------------------

        public static Field AsField(this Device field)
        {
            return new Field(field);
        }

        public static Field AsField(this DeviceDecorator field)
        {
            return new Field(field);
        }
    }

    public class Field : Requirement
    {
        private const string OldStringValuePropertyName = "OldCharValue";
        private const string OldNumericValuePropertyName = "OldNumValue";
        private Row _row;
        private const string FieldExit = "ON_FIELD_EXIT";
        private const string DXNamePropertyName = "dx_name";
        private string _dxName;
        private const string ColorPropertyName = "ElterixColorValue";

        //---------------------------------------------------

        internal Field(Device field) : base(field)
        {
        }

        internal Field(DeviceDecorator field) : this(field.TheDevice)
        {
        }

        //---------------------------------------------------
        public object Value
        {
            get
            {
                return TheDevice.Value;
            }
            set
            {
                TheDevice.Value = value;
            }
        }

        public bool HasValue { get { return !string.IsNullOrWhiteSpace(Value.ToString()); } }

        public bool TryGetValue(out bool value)
        {
            value = false;
            // bool.TryParse accepts only "True"/"False" text, ignoring case.
            return bool.TryParse(Value.ToString(), out value);
        }

        public bool TryGetValue(out int value)
        {
            value = default(int);
            bool success = true;
            try
            {
                // The unboxing cast succeeds only when the boxed value is exactly an int. Anything
                // else is caught and parsed from text. For example, a boxed long 5 fails the cast
                // but parses from "5".
                value = (int)Value;
            }
            catch
            {
                success = int.TryParse(Value.ToString(), out value);
            }
            return success;
        }

        public bool TryGetValue(out long value)
        {
            value = default(long);
            bool success = true;
            try
            {
                value = (long)Value;
            }
            catch
            {
                success = long.TryParse(Value.ToString(), out value);
            }
            return success;
        }

        public bool TryGetValue(out double value)
        {
            value = default(double);
            bool success = true;
            try
            {
                value = (double)Value;
            }
            catch
            {
                success = double.TryParse(Value.ToString(), out value);
            }
            return success;
        }

        public bool IsValueChanged
        {
            get
            {
                // With no stored old value, the field always counts as changed.
                var s = OldStringValue;
                if (s == null)
                {
                    return true;
                }
                // string.Equals(object) is true only when Value is a string with the same
                // characters, so a non-string Value always counts as changed.
                return !s.Equals(Value);
            }
        }

        public string OldStringValue
        {
            get
            {
                if (!HasProperty(OldStringValuePropertyName))
                {
                    return null;
                }

                string value;
                if (!TryGetPropertyValue(OldStringValuePropertyName, out value))
                {
                    return null;
                }
                return value;
            }
        }

        //---------------------------------------------------

        public void ResetOldValue()
        {
            // Both properties receive the same current value. The numeric property is what
            // RollBackValue and IntTextBox later read as a number.
            SetPropertyValue(OldStringValuePropertyName, Value);
            SetPropertyValue(OldNumericValuePropertyName, Value);
        }

        public void RollBackValue()
        {
            var oldValue = OldStringValue;
            if (oldValue != null)
            {
                Value = oldValue;
            }
            // A stored numeric old value that parses as a double overrides the textual restore
            // just made.
            if (HasProperty(OldNumericValuePropertyName))
            {
                double num;
                if (TryGetPropertyValue(OldNumericValuePropertyName, out num))
                {
                    Value = num;
                }
            }
        }

        public Row Row
        {
            get
            {
                if (_row == null)
                {
                    // The parent is wrapped once and reused for later calls.
                    _row = TheDevice.Parent.AsRow();
                }
                return _row;
            }
        }

        public bool Enabled
        {
            // A hidden field reports not enabled as well as not visible.
            get { return TheDevice.State == ElterixAPI.States.Enabled; }
            set { if (value) { TheDevice.State = ElterixAPI.States.Enabled; } else { TheDevice.State = ElterixAPI.States.Disabled; } }
        }

        public bool Visible
        {
            get { return TheDevice.State != ElterixAPI.States.Hidden; }
            // Making a field visible sets it to Enabled, so a field that was disabled before
            // hiding comes back enabled.
            set { if (value) { TheDevice.State = ElterixAPI.States.Enabled; } else { TheDevice.State = ElterixAPI.States.Hidden; } }
        }
        //---------------------------------------------------

        public bool IsFieldExit
        {
            get
            {
                return IsEvent(FieldExit);
            }
        }

        //---------------------------------------------------

        //---------------------------------------------------
        /// <summary>
        /// Gets the dx name of this field or an empty string if there is none.
        /// </summary>
        public string DXName
        {
            get
            {
                if (_dxName == null)
                {
                    // A missing property becomes an empty string. Because the empty string is
                    // cached too, the property is not read again.
                    if (!TryGetPropertyValue(DXNamePropertyName, out _dxName))
                    {
                        _dxName = string.Empty;
                    }
                }
                return _dxName;
            }
        }

        //---------------------------------------------------

        /// <summary>
        /// Provides access to the RGB color property of the field.
        /// </summary>
        public string Color
        {
            get
            {
                string value;
                return TryGetPropertyValue(ColorPropertyName, out value) ? value : string.Empty;
            }
            set
            {
                SetPropertyValue(ColorPropertyName, value);
            }
        }
    }
}

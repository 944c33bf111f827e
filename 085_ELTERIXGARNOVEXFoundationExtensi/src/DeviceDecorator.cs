/*
 * Wraps a Device so other types can read its name, description, attributes and properties through
 * typed helpers. Attribute readers fetch the value as text through GetAttributeValue and parse it,
 * falling back to a default. Property readers fetch the raw object and unbox or cast it, returning
 * false instead of throwing on a type mismatch. Most members dereference TheDevice directly, so
 * callers holding a wrapper built on null must check HasDevice first. Equality and hashing both
 * use the device Index, so separate wrappers of one device behave as the same key.
 */
using System;
using ElterixAPI;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public abstract class DeviceDecorator
    {
        public Device TheDevice { get; private set; }
        public bool HasDevice => TheDevice != null;
        protected DeviceDecorator(Device device)
        {
            TheDevice = device;
        }

        #region Base Properties

        public string Name => TheDevice.Name;

        public virtual string Description => TheDevice.ShortDescription;

        protected int ID
        {
            get { return TheDevice.ID; }
        }

        #region Attribute Methods

        /// <summary>
        /// Int32.TryParse writes 0 into the out value when it fails, so the default is restored
        /// afterwards. For example, the text "abc" with defaultValue 7 yields false and 7, while
        /// "12" yields true and 12.
        /// </summary>
        public bool TryGetAttributeValue(string attributeName, out int attributeValue, int defaultValue = 0)
        {
            attributeValue = defaultValue;
            if (Int32.TryParse(GetAttributeValue(attributeName), out attributeValue))
                return true;

            attributeValue = defaultValue;
            return false;
        }

        public bool TryGetAttributeValue(string attributeName, out long attributeValue, long defaultValue = 0)
        {
            attributeValue = defaultValue;
            if (Int64.TryParse(GetAttributeValue(attributeName), out attributeValue))
                return true;

            attributeValue = defaultValue;
            return false;
        }

        /// <summary>
        /// Double.TryParse follows the current culture, so a text such as "1.5" can fail where the
        /// decimal separator is a comma, which leaves the default in place.
        /// </summary>
        public bool TryGetAttributeValue(string attributeName, out double attributeValue, double defaultValue = 0)
        {
            attributeValue = defaultValue;
            if (Double.TryParse(GetAttributeValue(attributeName), out attributeValue))
                return true;

            attributeValue = defaultValue;
            return false;
        }

        public string GetAttributeValue(string attributeName)
        {
            // A missing attribute becomes an empty string, and each TryGetAttributeValue overload
            // then treats that as a parse failure.
            return TheDevice.GetAttribute(attributeName)?.SafeValue.ToString() ?? string.Empty;
        }

        public void SetAttributeValue(string attributeName, object value)
        {
            // A null value is stored as an empty string so that ToString is never called on null.
            if (value == null)
            {
                value = string.Empty;
            }

            var att = TheDevice.GetAttribute(attributeName);
            att.Value = value.ToString();
        }

        /// <summary>
        /// Returns the parsed value only for a case-insensitive "true" or "false". Any other text,
        /// and null or empty input, gives false.
        /// </summary>
        protected bool ConvertToBool(string attValue)
        {
            if (!String.IsNullOrEmpty(attValue))
            {
                var res = false;
                if (Boolean.TryParse(attValue, out res))
                    return res;
            }

            return false;
        }

        /// <summary>
        /// On text that cannot be parsed, TryParse leaves 0, so "x" and "" both give 0.
        /// </summary>
        protected int ConvertToInt(string attValue)
        {
            var res = 0;
            if (!String.IsNullOrEmpty(attValue))
            {
                Int32.TryParse(attValue, out res);
                return res;
            }

            return res;
        }

        protected double ConvertStringAttributeValueToDouble(string attValue)
        {
            double res = 0;
            if (!String.IsNullOrEmpty(attValue))
            {
                Double.TryParse(attValue, out res);
                return res;
            }

            return res;
        }
        #endregion

        #region Property Methods

        private object GetPropertyValue(string propertyName)
        {
            return TheDevice.GetPropertyValue(propertyName);
        }

        public bool TryGetPropertyValue(string propertyName, out string value)
        {
            value = string.Empty;
            object propValue = GetPropertyValue(propertyName);

            if (propValue == null)
                return false;

            if (!(propValue is string))
                return false;

            value = (string)propValue;
            return true;
        }

        /// <summary>
        /// The cast is an unboxing, which succeeds only when the stored object is a double. A boxed
        /// int such as 3 throws, the exception is caught, and value stays at defaultValue with a
        /// false result.
        /// </summary>
        public bool TryGetPropertyValue(string propertyName, out double value, double defaultValue = 0)
        {
            value = defaultValue;
            object propValue = GetPropertyValue(propertyName);
            if (propValue == null)
                return false;

            try
            {
                value = (double)propValue;
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads through the double overload and truncates toward zero, so 2.9 gives 2 and -2.9
        /// gives -2. On failure, value keeps defaultValue.
        /// </summary>
        public bool TryGetPropertyValue(string propertyName, out int value, int defaultValue = 0)
        {
            value = defaultValue;
            double result;
            if (TryGetPropertyValue(propertyName, out result))
            {
                value = (int)result;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only a stored double exactly equal to 1.0 yields true. A value of 0.0 or 2.0 yields
        /// false but still returns true because the read succeeded, while a value that is not a
        /// double returns false.
        /// </summary>
        public bool TryGetPropertyValue(string propertyName, out bool value)
        {
            value = false;
            object propValue = GetPropertyValue(propertyName);
            if (propValue == null)
                return false;

            try
            {
                if (1.0 == (double)propValue)
                {
                    value = true;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only a property stored as a string is parsed, so a property that already holds a double
        /// returns false here.
        /// </summary>
        public bool TryGetParsedPropertyValue(string propertyName, out double value)
        {
            value = 0.0;
            string propValue;
            if (!TryGetPropertyValue(propertyName, out propValue))
                return false;

            return double.TryParse(propValue, out value);
        }

        /// <summary>
        /// Throws when the property is missing or is not a double, unlike the TryGet overloads.
        /// </summary>
        public double GetDoublePropertyValue(string propertyName)
        {
            return (double)GetPropertyValue(propertyName);
        }

        public string GetStringPropertyValue(string propertyName)
        {
            // A missing property gives null, and a value that is not a string throws
            // InvalidCastException.
            return (string)GetPropertyValue(propertyName);
        }

        /// <summary>
        /// Does nothing when HasProperty is false, so a property whose current value is null cannot
        /// be set through this method.
        /// </summary>
        public void SetPropertyValue(string propertyName, object value)
        {
            if (!HasProperty(propertyName))
                return;

            TheDevice.GetProperty(propertyName).Value = value;
        }

        public bool HasProperty(string propertyName)
        {
            return TheDevice.GetProperty(propertyName) != null && TheDevice.GetProperty(propertyName).Value != null;
        }

        #endregion

        public string Vendor => TheDevice.VendorName;

        #endregion

        /// <summary>
        /// Accepts either another decorator or a bare Device, so a wrapper equals the device it
        /// wraps when their Index values match. A decorator without a device, or an object of any
        /// other type, is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            Device otherDevice = null;

            if (obj is DeviceDecorator)
            {
                var otherDevDecorator = obj as DeviceDecorator;
                if (otherDevDecorator == null || !otherDevDecorator.HasDevice) return false;
                otherDevice = otherDevDecorator.TheDevice;
            }
            else
            {
                if (obj is Device)
                {
                    otherDevice = obj as Device;
                }
            }
            if (otherDevice == null) return false;

            return TheDevice.Index.Equals(otherDevice.Index); //compare by index, not reference
        }

        /// <summary>
        /// This hashes the device Index, so devices that are equal by Index hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return TheDevice.Index.GetHashCode();
        }

        public override string ToString()
        {
            return TheDevice.ToString();
        }
    }
}

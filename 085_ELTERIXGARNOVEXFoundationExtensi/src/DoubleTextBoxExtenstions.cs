/*
 * Wraps a device as a numeric text box. It keeps three values: the full-precision number in the
 * "RealValue" attribute, the displayed text rounded to a set number of decimals, and the last
 * accepted number in the "PreviousValue" property. OnTextChanged validates the typed text,
 * checking the min/max range only while the field is enabled. On success it updates all three
 * values. On failure it shows an error message and restores the earlier real value and display.
 * The setter methods pass through OnTextChanged, so they get the same validation.
 */
using System;
using System.Windows.Forms;

using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class DoubleTextBoxExtenstions
    {
        //---------------------------------------------------

        public static DoubleTextBox AsDoubleTextBox(this Device doubleTextBox)
        {
            return new DoubleTextBox(doubleTextBox);
        }

        public static DoubleTextBox AsDoubleTextBox(this DeviceDecorator doubleTextBox)
        {
            return new DoubleTextBox(doubleTextBox);
        }
    }

    public class DoubleTextBox : Field
    {
        private const string MaximumDouble = "MaxDoubleValue";
        private const string MinimumDouble = "MinDoubleValue";
        private const string PreviousValue = "PreviousValue";
        private const string RealValue = "RealValue";
        private const string DecimalPointsPropertyName = "DecimalPoints";
        private const int DecimalPointsDefault = 2;
        public const string IncorrectFormatTitle = "Incorrect Format";
        public const string NumberOutOfRangeTitle = "Number Out of Range";
        private const string NumberFormat = "Please fill only numbers";
        private const string MinimumError = "The number filled is under the minimum value: ";
        private const string MaximumError = "The number filled is above the maximum value: ";
        private int? _decimalPoints = null;

        //---------------------------------------------------

        internal DoubleTextBox(Device doubleTextBox) : base(doubleTextBox)
        {
        }

        internal DoubleTextBox(DeviceDecorator doubleTextBox) : this(doubleTextBox.TheDevice)
        {
        }

        //---------------------------------------------------

        public bool OnTextChanged(bool immitateTextChanged = false)
        {
            // With no stored previous value, a rejected entry falls back to showing 0.
            double previousValue;
            if (!TryGetPropertyValue(PreviousValue, out previousValue))
            {
                previousValue = 0;
            }

            string previousRealValue = GetAttributeValue(RealValue);

            if (immitateTextChanged)
            {
                // In imitation mode the text is not parsed: the display and real value are reset
                // to their stored state, and the call returns false.
                RestorePreviousValues(previousValue, previousRealValue);
                return false;
            }

            double value;
            // double.TryParse uses the current culture, so the accepted decimal separator depends
            // on the machine settings.
            if (!double.TryParse(Value.ToString(), out value))
            {
                MessageBox.Show(NumberFormat, IncorrectFormatTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                RestorePreviousValues(previousValue, previousRealValue);
                return false;
            }

            // A disabled field skips the range checks, so any parsable number is accepted.
            if (Enabled)
            {
                double minimumValue;
                if (TryGetPropertyValue(MinimumDouble, out minimumValue) && value < minimumValue)
                {
                    // The limit is shown with the same number of decimals as the display. For
                    // example, a minimum of 1 with 2 decimals prints "1.00".
                    MessageBox.Show(MinimumError + minimumValue.ToString("F" + DecimalPoints.ToString()), NumberOutOfRangeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    RestorePreviousValues(previousValue, previousRealValue);
                    return false;
                }

                double maximumValue;
                if (TryGetPropertyValue(MaximumDouble, out maximumValue) && value > maximumValue)
                {
                    MessageBox.Show(MaximumError + maximumValue.ToString("F" + DecimalPoints.ToString()), NumberOutOfRangeTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    RestorePreviousValues(previousValue, previousRealValue);
                    return false;
                }
            }

            // The unrounded number is kept as the real value, and only the display is rounded. For
            // example, with 2 decimals, "3.14159" stores 3.14159, shows "3.14", and stores 3.14159
            // as the previous value.
            SetAttributeValue(RealValue, value);
            Text = value;
            SetPropertyValue(PreviousValue, value);
            return true;
        }
        private int DecimalPoints
        {
            get
            {
                // The property is read as a double and cut down to an int, so 3.9 becomes 3. The
                // result is cached for this instance.
                if (_decimalPoints == null)
                {
                    double points;
                    if (TryGetPropertyValue(DecimalPointsPropertyName, out points))
                    {
                        _decimalPoints = (int)points;
                    }
                    else
                    {
                        _decimalPoints = DecimalPointsDefault;
                    }
                }
                return (int)_decimalPoints;
            }
        }
        //---------------------------------------------------

        private void RestorePreviousValues(double previousValue, string previousRealValue)
        {
            SetAttributeValue(RealValue, previousRealValue);
            Text = previousValue;
        }

        private double Text
        {
            set
            {
                // "F" formatting rounds to DecimalPoints places. For example, 2.005 with 2 places
                // gives a two-decimal string.
                Value = value.ToString("F" + DecimalPoints.ToString());
            }
        }

        //---------------------------------------------------

        public void InitRealValue(double value)
        {
            SetAttributeValue(RealValue, value);
        }

        private double GetValue(string value)
        {
            double number;
            if (double.TryParse(value, out number))
            {
                return number;
            }
            return 0;
        }

        public double GetValue()
        {
            // The real value wins over the display. A blank real value falls back to the parsed
            // display text, and text that cannot be parsed gives 0.
            string value = GetAttributeValue(RealValue);
            if (string.IsNullOrWhiteSpace(value))
            {
                if (Value == null) return 0;
                return GetValue(Value.ToString().Trim());
            }
            return GetValue(value);
        }

        public bool SetValue(double value)
        {
            // The number is written as plain text first, so OnTextChanged can validate, round and
            // store it the usual way.
            Value = value.ToString();
            return OnTextChanged();
        }

        public bool SetValue(string value)
        {
            bool valid = true;
            double doubleValue;
            // Unparsable text returns false without touching the field.
            if (!double.TryParse(value, out doubleValue))
            {
                doubleValue = 0;
                valid = false;
            }
            return valid && SetValue(doubleValue);
        }

        public void RestoreRealValue()
        {
            // The displayed text becomes the real value, and the display is then reformatted from
            // it.
            SetAttributeValue(RealValue, Value);
            Text = GetValue();
        }

        public void SaveRealValue()
        {
            // Save Real Value - to make restore option valid
            Value = GetAttributeValue(RealValue);
        }

        /// <summary>
        /// With no minimum property, this sets 0. The value still goes through OnTextChanged, so a
        /// range failure shows a message.
        /// </summary>
        public void SetToMinimum()
        {
            double minimumValue;

            if (!TryGetPropertyValue(MinimumDouble, out minimumValue))
            {
                minimumValue = 0;
            }

            SetValue(minimumValue);
        }
    }
}

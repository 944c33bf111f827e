/*
 * Wraps a device as an integer text box whose OnTextChanged checks an optional step, maximum and
 * minimum. On success, the number is stored under "OldNumValue". On failure, a message is shown
 * and the value is restored from that property.
 */
using System.Windows.Forms;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class IntTextBoxExtensions
    {
        //---------------------------------------------------

        public static IntTextBox AsIntTextBox(this Device intTextBox)
        {
            return new IntTextBox(intTextBox);
        }

        public static IntTextBox AsIntTextBox(this DeviceDecorator intTextBox)
        {
            return new IntTextBox(intTextBox);
        }
    }

    public class IntTextBox : Field
    {
        private const string OldValuePropertyName = "OldNumValue";
        //---------------------------------------------------

        internal IntTextBox(Device intTextBox) : base(intTextBox)
        {
        }

        internal IntTextBox(DeviceDecorator intTextBox) : this(intTextBox.TheDevice)
        {
        }

        //---------------------------------------------------

        public bool OnTextChanged(int? increment = null,
                                  int? maxValue = null, int? minValue = null,
                                  string maxErrorMessage = "", string minErrorMessage = "")
        {
            int value;
            ErrorType errorType = ErrorType.NoError;
            // The checks run in order and each one that fails overwrites errorType, so only the
            // last failure is reported. For example, with increment 5, minimum 10 and value 7, the
            // step check fails first, but the minimum message is the one shown.
            if (TryGetValue(out value))
            {
                // The increment must not be 0, because value % 0 throws DivideByZeroException.
                if (increment != null && value % (int)increment != 0)
                {
                    errorType = ErrorType.NotIncrement;
                }

                if (maxValue != null && value > maxValue)
                {
                    errorType = ErrorType.AboveMaximum;
                }

                if (minValue != null && value < minValue)
                {
                    errorType = ErrorType.BelowMinimum;
                }
            }
            else
            {
                errorType = ErrorType.NotNumber;
            }


            switch (errorType)
            {
                case ErrorType.AboveMaximum:
                    // A non-blank custom message replaces the default text, which includes the
                    // limit.
                    MessageBox.Show(
                        string.IsNullOrWhiteSpace(maxErrorMessage) ?
                        "The entered number is above the maximum: " + maxValue :
                        maxErrorMessage,
                        "Numeric Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
                case ErrorType.BelowMinimum:
                    MessageBox.Show(
                        string.IsNullOrWhiteSpace(minErrorMessage) ?
                        "The entered number is below the minimum: " + minValue :
                        minErrorMessage,
                        "Numeric Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
                case ErrorType.NotIncrement:
                    MessageBox.Show("The value must be in increments of " + increment,
                                    "Numeric Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
                case ErrorType.NotNumber:
                    MessageBox.Show("Please fill only numbers",
                                    "Numeric Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
                default:
                    // This property is the same numeric old value that Field.RollBackValue reads.
                    SetPropertyValue(OldValuePropertyName, value);
                    return true;
            }

            // Roll back the value
            double oldValue;
            // The value is read back as a double and cast to int. With no stored value, the field
            // resets to 0.
            if (!TryGetPropertyValue(OldValuePropertyName, out oldValue))
            {
                oldValue = 0;
            }
            Value = (int)oldValue;
            return false;
        }

        enum ErrorType
        {
            NoError,
            AboveMaximum,
            NotIncrement,
            NotNumber,
            BelowMinimum
        }
    }
}

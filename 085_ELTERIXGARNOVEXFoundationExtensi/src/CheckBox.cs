/*
 * Wraps a device as a check box field whose state is stored in the field value as "1" or "0".
 * Reading Checked parses the value once through IsChecked and caches the result. Setting Checked
 * updates the cache and writes the matching text into the value.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class CheckBoxExtensions
    {
        //---------------------------------------------------

        public static CheckBox AsCheckBox(this Device checkBox)
        {
            return new CheckBox(checkBox);
        }

        public static CheckBox AsCheckBox(this Requirement checkBox)
        {
            return checkBox.TheDevice.AsCheckBox();
        }
    }

    public class CheckBox : Field
    {
        //---------------------------------------------------

        public CheckBox(Device checkBox) : base(checkBox)
        {
        }

        //---------------------------------------------------

        public bool Checked
        {
            get
            {
                // The cache is filled on the first read only, so a Value changed elsewhere
                // afterwards is not seen by this getter on the same instance.
                if (_checked == null)
                {
                    _checked = Value.ToString().IsChecked();
                }
                return (bool)_checked;
            }
            set
            {
                _checked = value;
                if(value)
                {
                    Value = CheckedValue;
                }
                else
                {
                    Value = UnCheckedValue;
                }
            }
        }
        //---------------------------------------------------

        private const string CheckedValue = "1";
        private const string UnCheckedValue = "0";
        /// <summary>
        /// Null means "not yet read". Any assignment to Checked fills it.
        /// </summary>
        private bool? _checked;
    }
}

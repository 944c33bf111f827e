using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace QuaraVo.ui
{
    /// <summary>
    /// Value cell of a number column: takes only a number, within Min..Max when Max is above Min.
    /// </summary>
    public class DataGridViewNumericTextBoxCell : DataGridViewTextBoxCell
    {
        public DataGridViewNumericTextBoxCell() { }

        public DataGridViewNumericTextBoxCell(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; set; }
        public double Max { get; set; }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            string text = Convert.ToString(formattedValue, CultureInfo.CurrentCulture);
            if (string.IsNullOrEmpty(text))
                return text;
            double number;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                throw new FormatException("'" + text + "' is not a number.");
            if (Max > Min && (number < Min || number > Max))
                throw new FormatException(string.Format("The value must be between {0} and {1}.", Min, Max));
            return text;
        }

        public override object Clone()
        {
            DataGridViewNumericTextBoxCell cell = (DataGridViewNumericTextBoxCell)base.Clone();
            cell.Min = Min;
            cell.Max = Max;
            return cell;
        }
    }

    /// <summary>
    /// Value cell of a yes/no column: a check box over the text values "True" and "False"
    /// ("Yes" and "1" also read as checked).
    /// </summary>
    public class DataGridViewBooleanCell : DataGridViewCheckBoxCell
    {
        public DataGridViewBooleanCell()
        {
            TrueValue = "True";
            FalseValue = "False";
        }

        public override Type ValueType
        {
            get { return typeof(string); }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            string text = Convert.ToString(value).ToLowerInvariant();
            return text == "true" || text == "yes" || text == "1";
        }
    }

    /// <summary>
    /// Value cell of a date column; the date is written by the date picker as text.
    /// </summary>
    public class DataGridViewDateCell : DataGridViewTextBoxCell
    {
    }
}

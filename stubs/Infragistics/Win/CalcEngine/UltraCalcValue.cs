// Stand-in for Infragistics.Win.CalcEngine.UltraCalcValue (Infragistics Windows Forms): a value as the
// calculation engine holds it, comparable with another.
using System;
using System.Globalization;

namespace Infragistics.Win.CalcEngine
{
    public class UltraCalcValue : IComparable
    {
        public UltraCalcValue(object value)
        {
            Value = value is UltraCalcValue ? ((UltraCalcValue)value).Value : value;
        }

        public object Value { get; private set; }

        public bool IsNull
        {
            get { return Value == null || Value == DBNull.Value; }
        }

        /// <summary>Numbers compare as numbers, anything else as text; a null value sorts first.</summary>
        public int CompareTo(object obj)
        {
            UltraCalcValue other = obj as UltraCalcValue ?? new UltraCalcValue(obj);
            if (IsNull || other.IsNull) return IsNull ? (other.IsNull ? 0 : -1) : 1;
            double a, b;
            if (double.TryParse(Convert.ToString(Value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out a)
                && double.TryParse(Convert.ToString(other.Value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out b))
                return a.CompareTo(b);
            return string.Compare(ToString(), other.ToString(), StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return IsNull ? "" : Convert.ToString(Value, CultureInfo.CurrentCulture);
        }
    }
}

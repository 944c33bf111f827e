/*
 * Alternative device offered in place of another, adding a check state, a reason and a source to
 * the inherited device data, all as WPF dependency properties so bound views see changes. Its text
 * form carries part number and prices only.
 */
using System.Collections.Generic;
using System.Windows;
using System.Globalization;
                              

namespace Solbetia.WpfControls.Model
{
    public class AlternativeDevice : BaseDevice
    {
        public AlternativeDevice()
        {
        }

        /// <summary>
        /// Registered without metadata, so an unset IsChecked reads false and unset Reason and
        /// Source read null.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(AlternativeDevice));
        public static readonly DependencyProperty ReasonProperty = DependencyProperty.Register("Reason", typeof(string), typeof(AlternativeDevice));
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(string), typeof(AlternativeDevice));

        public bool IsChecked
        {
            get { return (bool) GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public string Reason
        {
            get { return (string)GetValue(ReasonProperty); }
            set { SetValue(ReasonProperty, value); }
        }

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Joins part number, price, rebate and dap with single spaces, formatting numbers with the
        /// invariant culture so the decimal point never depends on the user's locale, e.g. "X1",
        /// 12.5, 0, 3 gives "X1 12.5 0 3"; a null PartNumber becomes an empty first item, leaving a
        /// leading space.
        /// </summary>
        public override string ToString()
        {
            var props = new List<string>
            {
                this.PartNumber,
                this.Price.ToString(CultureInfo.InvariantCulture),
                this.Rebate.ToString(CultureInfo.InvariantCulture),
                this.Dap.ToString(CultureInfo.InvariantCulture)
            };

            return string.Join(" ", props);
        }
    }
}

/*
 * Builds display text for a component priced by quantity. QtyRange holds a primary minimum, an
 * optional maximum and an optional secondary range. The ComponentDevice constructor turns one
 * QtyRange, a price and a currency into the QuantityRangeDescription, PriceDescription and
 * PriceUnit strings. GetDescriptionForRange formats each range and treats a maximum of 0 as
 * open-ended, which is why a missing maximum is passed to it as 0.
 */
using System;
using System.Globalization;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;

namespace Solbetia.WpfControls.Model.ComponentRangeConfiguration
{
    public class QtyRange
    {
        public uint MinQty { get; }
        public uint? MaxQty { get; }
        public Tuple<UInt32, UInt32?> SecodaryQty { get; }

        /// <summary>
        /// A null maxQty or secondaryQty leaves the matching property null, which the
        /// ComponentDevice constructor reads as no upper bound or no second range.
        /// </summary>
        public QtyRange(uint minQty, uint? maxQty = null, Tuple<UInt32, UInt32?> secondaryQty = null)
        {
            MinQty = minQty;
            MaxQty = null;
            SecodaryQty = null;

            if (maxQty.HasValue)
                MaxQty = maxQty;

            if (secondaryQty != null)
                SecodaryQty = secondaryQty;
        }
    }

    public class ComponentDevice : DependencyObject
    {
        public static readonly DependencyProperty QuantityRangeDescriptionProperty =
           DependencyProperty.Register("QuantityRangeDescription", typeof(string), typeof(ComponentDevice));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string QuantityRangeDescription
        {
            get { return (string)GetValue(QuantityRangeDescriptionProperty); }
            set { SetValue(QuantityRangeDescriptionProperty, value); }
        }

        public static readonly DependencyProperty PriceDescriptionProperty =
          DependencyProperty.Register("PriceDescription", typeof(string), typeof(ComponentDevice));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string PriceDescription
        {
            get { return (string)GetValue(PriceDescriptionProperty); }
            set { SetValue(PriceDescriptionProperty, value); }
        }

        public static readonly DependencyProperty PriceUnitProperty =
        DependencyProperty.Register("PriceUnit", typeof(string), typeof(ComponentDevice));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string PriceUnit
        {
            get { return (string)GetValue(PriceUnitProperty); }
            set { SetValue(PriceUnitProperty, value); }
        }

        public static readonly DependencyProperty CurrencyProperty =
       DependencyProperty.Register("Currency", typeof(string), typeof(ComponentDevice));
        [Accessibility(AccessibilityEnum.ReadOnly)]
        public string Currency
        {
            get { return (string)GetValue(CurrencyProperty); }
            set { SetValue(CurrencyProperty, value); }
        }

        private const string PriceUnitDesc = "Per unit";
        private const string Dash = " - ";

        public ComponentDevice(QtyRange quantityRange, double price, string currency)
        {

            // A null MaxQty is passed on as 0, which GetDescriptionForRange reads as no upper
            // limit; an explicit maximum of 0 is formatted the same way.
            QuantityRangeDescription = GetDescriptionForRange((UInt32)(quantityRange.MinQty), (UInt32)(quantityRange.MaxQty.HasValue ? quantityRange.MaxQty.Value : 0));


            // The secondary range is appended after a comma. For example, primary 1 to 10 with
            // secondary 20 and no maximum gives "1 - 10, 20" followed by the resource text.
            if (quantityRange.SecodaryQty != null)
                QuantityRangeDescription += ", " + GetDescriptionForRange((UInt32)(quantityRange.SecodaryQty.Item1), (UInt32)(quantityRange.SecodaryQty.Item2.HasValue ? quantityRange.SecodaryQty.Item2.Value : 0));

            price = Math.Round(price, 3); // Get no more than three digits after decimal point

            // InvariantCulture keeps a period as the decimal separator whatever the user's locale.
            // For example, 12.34567 with "EUR" gives "12.346 EUR". The currency argument only
            // feeds this string; the Currency property is left unset.
            PriceDescription = price.ToString(CultureInfo.InvariantCulture) + " " + currency;
            PriceUnit = PriceUnitDesc;
        }

        /// <summary>
        /// Returns just the minimum when both bounds are equal (3 and 3 give "3"). When the maximum
        /// is 0 it returns the minimum followed by the resource string. Otherwise it returns "min -
        /// max" (5 and 10 give "5 - 10").
        /// </summary>
        private static string GetDescriptionForRange(UInt32 MinQty, UInt32 MaxQty)
        {
            return MinQty == MaxQty ? MinQty.ToString() :
                                       MinQty.ToString() + (MaxQty == 0 ? Resources.Resource.IDS_RIVERBED_MAX_QTY_MSG : Dash + MaxQty.ToString());
        }
    }
}

/*
 * Represents one action row whose price texts come from its owning ActionListVM and whose numeric
 * prices are parsed from those texts. Without a container, or with the matching Show flag off, the
 * price strings are empty and the numeric prices are 0.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Solbetia.WpfControls.ViewModels.Actions
{
    public class ActionVM : ViewModelBase
    {
        internal ActionListVM _container;

        #region Properties

        public IntPtr CppObject { get; set; }

        public string ProductName { get; set; }

        public string CatalogNumber { get; set; }

        public string Description { get; set; }

        public string IconPath { get; set; }

        #endregion

        #region Constructors

        public ActionVM()
        {
            // Ports starts at 0, which PortsStr turns into an empty string.
            Ports = 0;
        }

        #endregion

        #region Properties

        public string PriceStr
        {
            get
            {
                if (_container == null || !_container.ShowPrice) return string.Empty;
                // The price text comes from the list's delegate for this action; a null result
                // becomes an empty string.
                var priceStr = _container?.GetPriceStrEvent(this);
                if (priceStr == null) priceStr = string.Empty;
                return priceStr;
            }
        }

        public double Price
        {
            get
            {
                double price = 0;
                // Parsing uses en-US with NumberStyles.Any, so "$1,234.50" gives 1234.5, while an
                // empty or unparsable string falls back to 0.
                if (!double.TryParse(PriceStr, System.Globalization.NumberStyles.Any, new CultureInfo("en-US"), out price)) price = 0.0;
                return price;
            }
        }

        public string RecurringPriceStr
        {
            get
            {
                if (_container == null || !_container.ShowRecurringPrice) return string.Empty;
                var priceStr = _container?.GetRecurringPriceStrEvent(this);
                if (priceStr == null) priceStr = string.Empty;
                return priceStr;
            }
        }

        public double RecurringPrice
        {
            get
            {
                double price = 0;
                if (!double.TryParse(RecurringPriceStr, System.Globalization.NumberStyles.Any, new CultureInfo("en-US"), out price)) price = 0.0;
                return price;
            }
        }

        public int Ports { get; set; }

        /// <summary>
        /// A zero or negative port count shows as an empty string rather than "0".
        /// </summary>
        public string PortsStr { get { var portStr = Ports > 0 ? Ports.ToString() : string.Empty; return portStr; } }

       #endregion

    }
}

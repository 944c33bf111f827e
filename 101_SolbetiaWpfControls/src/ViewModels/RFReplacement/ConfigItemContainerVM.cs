using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Solbetia.WpfControls.ViewModels.RFReplacement
{
    /// <summary>
    /// ViewModel of Configuration Container
    /// </summary>
    public class ConfigItemContainerVM : ViewModelBase
    {
        private string _caption;
        private ObservableCollection<ConfigItemVM> _content;

        public string Caption
        {
            get { return _caption; }
            set
            {
                if (value != _caption)
                {
                    _caption = value;
                    RaisePropertyChanged("Caption");
                }
            }
        }

        /// <summary>
        /// Calculated sum of all parent level children prices
        /// </summary>
        public decimal TotalPrice => GetTotalPrice(_content);

        /// <summary>
        /// TotalPrice and this string have their changes raised by Content.
        /// </summary>
        public string TotalPriceStr => ConfigItemVM.FormatDecimal(TotalPrice);

        /// <summary>
        /// calculates sum of children prices
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static decimal GetTotalPrice(IEnumerable<ConfigItemVM> list)
        {
            // A null or empty list counts as zero, which ends the recursion at leaves.
            decimal decOut = list != null && list.Any()
                ? list.Sum(cur => cur.ExtendedPrice + GetTotalPrice(cur.Content))
                : decimal.Zero;

            return decOut;
        }

        /// <summary>
        /// collection of root items in the tree. each one has full hierarchy under it
        /// </summary>
        public ObservableCollection<ConfigItemVM> Content
        {
            get { return _content; }
            set
            {
                if (value == _content) return;
                _content = value;
                RaisePropertyChanged("Content");
                // TotalPrice is computed, so its change is raised by hand; changes inside the
                // collection or to item prices raise nothing here.
                RaisePropertyChanged("TotalPrice");
                RaisePropertyChanged("TotalPriceStr");
            }
        }
    }
}

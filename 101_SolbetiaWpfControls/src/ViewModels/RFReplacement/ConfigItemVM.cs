/*
 * A single node of a configuration tree, holding a part number, quantity, extended price, child
 * nodes in Content and a list of status icons. AddIcon maps each IconState to a bundled image and
 * tooltip, creates Icons on first use, and puts NotValid and Valid icons at the front. The
 * Uncovered state also sets a private flag, which HasUncovered reads while walking the whole
 * Content subtree. ExtendedPrice raises change notices for itself and its formatted string, and
 * FormatDecimal is shared with the container's total price.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Solbetia.WpfControls.ViewModels.RFReplacement
{
    /// <summary>
    /// Represents a single item in the old gap
    /// </summary>
    public class ConfigItemVM : ViewModelBase
    {
        public enum IconState
        {
            Included,
            Refresh,
            Source,
            Valid,
            NotValid,
            Uncovered,
            Spare,
            Attention
        }

        /// <summary>
        /// Passes a null message, so an Attention icon added through this overload has a null
        /// tooltip; every other state ignores the message.
        /// </summary>
        public void AddIcon(IconState state)
        {
            AddIcon(state, null);
        }

        public void AddIcon(IconState state, string message)
        {
            // Each case sets the image file name and, where needed, the hint text; both stay null
            // until then.
            string strResourceIcon = null;
            string strHintText = null;
            // When true, the icon goes to the front of Icons instead of the end.
            bool warning = false;
            switch (state)
            {
                case IconState.Included:
                    strResourceIcon = "included.png";
                    strHintText =
                        "This is an included component. Cisco automatically included this item to your configuration.";
                    break;
                case IconState.NotValid:
                    strResourceIcon = "warn.png";
                    strHintText = "Non Valid";
                    warning = true;
                    break;
                case IconState.Valid:
                    strResourceIcon = "valid.png";
                    strHintText = "Valid";
                    warning = true;
                    break;
                case IconState.Uncovered:
                    // Once set here, nothing in this class clears the flag, so HasUncovered stays
                    // true for this node and its ancestors.
                    _isUncovered = true;
                    strResourceIcon = "uncovered.png";
                    strHintText = "Replacement was not found for this item";
                    break;
                case IconState.Source:
                    // Source sets no hint text, so its ImageInfoVM has a null tooltip.
                    strResourceIcon = "rf-icon.png";
                    break;
                case IconState.Refresh:
                    strResourceIcon = "refresh_legend.png";
                    strHintText = "RF Refresh (Cisco Certified Remanufactured Equipment)";
                    break;
                case IconState.Spare:
                    strResourceIcon = "spare.png";
                    strHintText = "Spare";
                    break;
                case IconState.Attention:
                    strResourceIcon = "attention.png";
                    strHintText = message;
                    break;
                // An IconState value outside the named members, such as a cast integer, returns
                // before any image is built or any collection is created.
                default:
                    return;
            }
            // A pack URI that points at a file compiled as a resource into the named assembly; for
            // Spare it ends in "spare.png".
            var strUri = "pack://application:,,,/Solbetia.WpfControls;component/Resources/RFReplacement/" +
                         strResourceIcon;
            // Created on first use through the property setter, so bindings get a change notice
            // for Icons when the collection first appears.
            if (Icons == null)
                Icons = new ObservableCollection<ImageInfoVM>();
            // The bitmap is built before the collection changes, so an image that can't be loaded
            // throws here and leaves Icons unchanged.
            var imageInfoVM = new ImageInfoVM(strHintText, new System.Windows.Media.Imaging.BitmapImage(new Uri(strUri)));
            // Warning icons go to index 0, so the most recently added warning comes first and
            // other icons keep their call order after it.
            if (warning) Icons.Insert(0, imageInfoVM);
            else Icons.Add(imageInfoVM);
        }

        private string _PartNumber;

        public string PartNumber
        {
            get { return _PartNumber; }
            set
            {
                if (value != _PartNumber)
                {
                    _PartNumber = value;
                    RaisePropertyChanged("PartNumber");
                }
            }
        }

        private decimal _Qty;

        public decimal Qty
        {
            get { return _Qty; }
            set
            {
                if (value != _Qty)
                {
                    _Qty = value;
                    RaisePropertyChanged("Qty");
                }
            }
        }

        private decimal _ExtendedPrice;

        public decimal ExtendedPrice
        {
            get { return _ExtendedPrice; }
            set
            {
                if (value != _ExtendedPrice)
                {
                    _ExtendedPrice = value;
                    RaisePropertyChanged("ExtendedPrice");
                    RaisePropertyChanged("ExtendedPriceStr");
                }
            }
        }

        /// <summary>
        /// Recomputed on each read; the ExtendedPrice setter raises the change notice for it.
        /// </summary>
        public string ExtendedPriceStr => FormatDecimal(ExtendedPrice);

        public static string FormatDecimal(decimal val)
        {
            // "N2" uses group separators and two decimals in the current culture, e.g. 1234.5
            // gives "1,234.50" under en-US.
            return val.ToString("N2");
        }

        private bool _isUncovered;

        private bool _isRoot;

        /// <summary>
        /// Recursive: a root that is not uncovered but has an uncovered grandchild returns true.
        /// Any() stops at the first match, and no change notice is raised for this property.
        /// </summary>
        public bool HasUncovered
        {
            get
            {
                var bOut = _isUncovered ||
                           (_content != null && _content.Any(cur => cur.HasUncovered));

                return bOut;
            }
        }

        private ObservableCollection<ConfigItemVM> _content;

        /// <summary>
        /// ConfigItemContainerVM.GetTotalPrice recurses through this collection, adding each node's
        /// ExtendedPrice to its subtree's total; a null collection counts as zero.
        /// </summary>
        public ObservableCollection<ConfigItemVM> Content
        {
            get { return _content; }
            set
            {
                if (value != _content)
                {
                    _content = value;
                    RaisePropertyChanged("Content");
                }
            }
        }

        private ObservableCollection<ImageInfoVM> _icons;

        public ObservableCollection<ImageInfoVM> Icons
        {
            get { return _icons; }
            set
            {
                if (value != _icons)
                {
                    _icons = value;
                    RaisePropertyChanged("Icons");
                }
            }
        }

        public bool IsRoot
        {
            get { return _isRoot; }
            set
            {
                if (value != _isRoot)
                {
                    _isRoot = value;
                    RaisePropertyChanged("IsRoot");
                }
            }
        }
    }
}

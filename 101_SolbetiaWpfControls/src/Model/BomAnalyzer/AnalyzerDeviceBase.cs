/*
 * Base for BOM analyzer rows. It holds catalog number, description, prices as text and quantity,
 * and raises a change notification only when one of those actually changes. SetModuleSupport turns
 * a ModuleType value into eight Support flags. Ids, indexes and the Support flags are plain
 * properties, so changing them later does not notify bound views.
 */
using Solbetia.WpfControls.Base.MVVM;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Model.BomAnalyzer
{
    public class AnalyzerDeviceBase : ViewModelBase
    {
        #region Constructors

        public AnalyzerDeviceBase() { }

        /// <summary>
        /// Every argument goes through its property setter, so values that differ from the field
        /// defaults raise PropertyChanged here, before anything can have subscribed.
        /// </summary>
        public AnalyzerDeviceBase(string catalogNum,
                                string description = null,
                                string unitListPrice = null,
                                int quantity = 1,
                                string extendedListPrice = null)
        {
            CatalogNumber = catalogNum;
            Description = description;
            UnitListPrice = unitListPrice;
            Quantity = quantity;
            ExtendedListPrice = extendedListPrice;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Overwrites all eight flags, so a type left out of moduleFilter clears its flag. HasFlag
        /// is true only when every bit of the tested member is set in moduleFilter.
        /// </summary>
        public void SetModuleSupport(ModuleType moduleFilter)
        {
            EoxSupport = moduleFilter.HasFlag(ModuleType.Eox);
            VipSupport = moduleFilter.HasFlag(ModuleType.Vip);
            CiscoOneSupport = moduleFilter.HasFlag(ModuleType.CiscoOne);
            AlternatesSupport = moduleFilter.HasFlag(ModuleType.Alternates);
            ServiceModuleSupport = moduleFilter.HasFlag(ModuleType.ServiceModule);
            ServicesSupport = moduleFilter.HasFlag(ModuleType.Services);
            PromotionSupport = moduleFilter.HasFlag(ModuleType.Promotion);
            DnaSupport = moduleFilter.HasFlag(ModuleType.Dna);
        }

        #endregion

        #region Properties

        public string CatalogNumber
        {
            get { return _catalogNumber; }
            set
            {
                // The equality check skips redundant notifications; the same guard is used in each
                // notifying setter below.
                if (CatalogNumber == value) return;
                _catalogNumber = value;
                RaisePropertyChanged("CatalogNumber");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (Description == value) return;
                _description = value;
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        /// Prices are kept as text and are not parsed anywhere in this class.
        /// </summary>
        public string UnitListPrice
        {
            get { return _unitListPrice; }
            set
            {
                if (UnitListPrice == value) return;
                _unitListPrice = value;
                RaisePropertyChanged("UnitListPrice");
            }
        }

        public int Quantity
        {
            get { return _quantity; }
            set
            {
                if (Quantity == value) return;
                _quantity = value;
                RaisePropertyChanged("Quantity");
            }
        }

        public long DeviceInstanceId { get; set; }

        public long Index { get; set; }

        public int GraphicsId { get; set; }

        public int ProductId { get; set; }

        public string ExtendedListPrice
        {
            get { return _extendedListPrice; }
            set
            {
                if (ExtendedListPrice == value) return;
                _extendedListPrice = value;
                RaisePropertyChanged("ExtendedListPrice");
            }
        }

        /// <summary>
        /// Set through SetModuleSupport or directly; none of them raises PropertyChanged.
        /// </summary>
        public bool EoxSupport { get; set; }
        public bool CiscoOneSupport { get; set; }
        public bool AlternatesSupport { get; set; }
        public bool VipSupport { get; set; }
        public bool ServicesSupport { get; set; }
        public bool ServiceModuleSupport { get; set; }
        public bool PromotionSupport { get; set; }
        public bool DnaSupport { get; set; }

        private string _catalogNumber;
        /// <summary>
        /// Protected, so derived classes can assign these directly, bypassing the setters and their
        /// notifications. _catalogNumber is private and changes only through CatalogNumber.
        /// </summary>
        protected string _description;
        protected string _unitListPrice;
        protected int _quantity;
        protected string _extendedListPrice;

        #endregion
    }
}

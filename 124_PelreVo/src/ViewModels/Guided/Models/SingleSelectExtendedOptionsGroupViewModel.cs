/*
 * View model for a single-select option group that also acts as its own product row. A "NONE"
 * option is inserted at the head of the options, and selection is expressed only through
 * quantities. Choosing an option sets its Qty, choosing none or null zeroes the current option's
 * Qty, and Delete zeroes the selected option's Qty. Price, name, numeric value and delete state
 * are read back through GetSelected or GetSelectedWithQty. ContentList holds just this object, so
 * list-based views show the group as one combo row.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using PelreVo.ViewModels.Guided.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace PelreVo.ViewModels.Guided.Models
{
    /// <summary>
    /// View model for Group that behaves like a single select (single option can be selected, and can be deselected by choosing none)
    /// </summary>
    public class SingleSelectExtendedOptionsGroupViewModel : ExtendedOptionsGroupViewModel, IProductSelectorGroup, IProductSelector
    {
        private ObservableCollection<IProductSelector> _ContentList;
        private CommandHandler _deleteCommand;


        public SingleSelectExtendedOptionsGroupViewModel(ExtendedOptionalGroup group, ConfiguratorClientViewModel configuratorClientViewModel, IEnumerable<Option> optionsCollection)
            : base(group, configuratorClientViewModel, optionsCollection)
        {
            // When _optionsCollection is null, neither the NONE entry nor ContentList is created,
            // and ContentList stays null.
            if (_optionsCollection != null)
            {
                // Index 0 holds the empty choice, built from an Option with only ProductName set;
                // IsNone and the SelectedNode setter treat any option whose Source.OriginalItem is
                // null as no selection.
                _optionsCollection.Insert(0, new OptionsViewModel(new Option {ProductName = "NONE"}, configuratorClientViewModel, this));
                this._ContentList = new ObservableCollection<IProductSelector>();
                this._ContentList.Add(this); 
            }
        }


        public override int NumericValue
        {
            get
            {
                return GetNumericValue();
            }
            set
            {
                // The setter writes only on a real change and only to the selected option; with
                // nothing selected, the value is dropped.
                int currentValue = GetNumericValue();
                if (currentValue != value)
                {
                    OptionsViewModel selected = GetSelected();
                    if (selected != null)
                        selected.Qty = value;
                }
            }
        }

        protected override int GetNumericValue()
        {
            OptionsViewModel selected = GetSelected();
            if (selected == null) return 0;
            return selected.Qty;
        }

        public bool IsQuantityEnabled
        {

            get
            {
                OptionsViewModel selected = GetSelected();
                return (null != selected && selected.IsQuantityEnabled);
            }
        }

        public override OptionsViewModel SelectedNode
        {
            get
            {
                return this.GetSelected();
            }
            set
            {
                // Selecting a real option sets its Qty to its ReadOnlyQuantity when that is above
                // 1, else to 1; for example, 3 gives Qty 3 and 0 gives Qty 1. Selecting null or
                // the empty choice zeroes the current option's Qty instead.
                var current = GetSelected();
                if (current == value)
                    return;
                else
                {
                    var temp = value?.Source?.OriginalItem;
                    if (null == temp || value == null)
                    {
                        if (current != null)
                            current.Qty = 0;
                    }
                    else
                    {
                        value.Qty = value.Source.ReadOnlyQuantity > 1 ? value.Source.ReadOnlyQuantity : 1;
                    }

                    RaisePropertyChanged(() => SelectedNode);
                }
            }
        }

        public override bool ClearAllSuported
        {
            get
            {
                return true;
            }
        }


        public ObservableCollection<IProductSelector> ContentList
        {
            get
            {
                return this._ContentList;
            }
        }

        public ObservableCollection<OptionsViewModel> SelectList
        {
            get
            {
                return this._optionsCollection;
            }
        }

        public string PriceStr
        {
            get
            {
                var selected = GetSelectedWithQty();
                if (null != selected?.Source)
                    return selected.Source.GetGuidedUnitPrice();
                return string.Empty;
            }
        }

        public decimal Price
        {
            get
            {
                var selected = GetSelectedWithQty();
                return selected == null ? 0 : selected.Price;
            }
        }

        public string ProductName
        {
            get
            {
                var selected = GetSelected();
                return selected == null ? string.Empty : selected.ProductName;
            }
        }

        public bool DeleteEnable
        {
            get
            {
                return GetSelectedWithQty() != null;
            }
        }

        /// <summary>
        /// Always false; with ShowAddButton also false, GuidedButtonProdctSelector gives this row
        /// the "empty" template.
        /// </summary>
        public bool ShowDelete
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Always true, which makes GuidedProductSelector pick "productSelection" for this row.
        /// </summary>
        public bool IsCombo
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True both when nothing is selected and when the empty choice is selected;
        /// GuidedPriceSelector and GuidedNumericTextBoxSelector use it to pick their none
        /// templates.
        /// </summary>
        public bool IsNone
        {
            get
            {
                var selected = GetSelected();
                var temp = selected?.Source?.OriginalItem;
                return null == temp;
            }
        }

        public CommandHandler DeleteCommand
        {
            get
            {
                // Created on first access; CanDeleteExecute computes the can-execute value once at
                // that moment, and it is passed in as a bool.
                if (_deleteCommand == null)
                    _deleteCommand = new CommandHandler(() => Delete(), CanDeleteExecute());

                return _deleteCommand;
            }
        }


        public object QtyColumnWidth
        {
            get
            {
                return "Auto";
            }
        }

        private void Delete()
        {
            OptionsViewModel selected = GetSelectedWithQty();
            if (null != selected)
                selected.Qty = 0;
        }

        private bool CanDeleteExecute()
        {
            return GetSelectedWithQty() != null;
        }


        public bool ShowActionButton
        {
            get
            {
                return this.ContentList.ShowActionButton();
            }
        }

        /// <summary>
        /// Virtual and false here, so the selectors' add-button branches apply only if a derived
        /// type overrides it.
        /// </summary>
        public virtual bool ShowAddButton
        {
            get
            {
                return false;
            }
        }

        public virtual CommandHandler AddCommand
        {
            get
            {
                return null;
            }
        }
    }
}

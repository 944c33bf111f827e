/*
 * Presents one chosen option as a row of a multi-select group, with delete and quantity editing.
 * Setting NumericValue, or deleting the row (which sets Qty to zero), goes through the inherited
 * Qty property and so reaches the configurator through OptionsViewModel's quantity handling.
 * Whether the quantity column shows is read from the group's behavior once, at construction.
 */
using System.Collections.ObjectModel;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using PelreVo.ViewModels.Guided.Interfaces;

namespace PelreVo.ViewModels.Guided.Models
{
    public class MulySelectOptionsViewModel : OptionsViewModel, IProductSelector
    {
        public MulySelectOptionsViewModel(Option option,
            ConfiguratorClientViewModel configuatorClientViewModel, ExtendedOptionsGroupViewModel optionsGroupViewModel)
            : base(option, configuatorClientViewModel, optionsGroupViewModel)
        {
            if (optionsGroupViewModel != null && optionsGroupViewModel.OptionalGroup != null)
            {
                _ShowQuantity = optionsGroupViewModel.OptionalGroup.Behavior.ShowQuantity();
            }
        }

        private CommandHandler _deleteCommand;
        public CommandHandler DeleteCommand
        {
            get
            {
                if (this._deleteCommand == null)
                    this._deleteCommand = new CommandHandler(() => Delete(), CanDeleteExecute());
                return this._deleteCommand;
            }
        }

        private bool _ShowQuantity;
        public bool ShowQuantity
        {
            get
            {
                return _ShowQuantity;
            }
        }


        public int NumericValue
        {
            get
            {
                return Qty;
            }

            set
            {
                if (Qty != value)
                {
                    Qty = value;
                }
            }
        }

        private void Delete()
        {
            Qty = 0;
        }

        private bool CanDeleteExecute()
        {
            return Source != null && Source.ReadOnlyQuantity <= 0;
        }

        public bool IsNone
        {
            // A row with no original item stands for the empty choice.
            get { return Source?.OriginalItem == null; }
        }

        public string PricePostfix
        {
            get
            {
                // The cast holds because the constructor only accepts an
                // ExtendedOptionsGroupViewModel, and the base constructor stores that same object.
                var grp = this._optionsGroupViewModel as ExtendedOptionsGroupViewModel;
                return grp.PricePostfix;
            }
        }
        public string EmptyPricingPostfix
        {
            get
            {
                var grp = this._optionsGroupViewModel as ExtendedOptionsGroupViewModel;
                return grp.EmptyPricingPostfix;
            }
        }

        private ObservableCollection<OptionsViewModel> _SelectList = new ObservableCollection<OptionsViewModel>();
        public ObservableCollection<OptionsViewModel> SelectList
        {
            get
            {
                return this._SelectList;
            }
        }

        public string PriceStr
        {
            get
            {
                // The empty choice has no unit price, so it shows an empty string.
                if (Source == null || Source.OriginalItem == null)
                {
                    return string.Empty;
                }
                return Source.GetGuidedUnitPrice();
            }
        }

        public bool DeleteEnable
        {
            get
            {
                // Enabled only for a real item that still has a quantity; for example, Qty 0
                // disables it.
                return Source?.OriginalItem != null && Source.Qty > 0;
            }
        }

        public bool ShowDelete
        {
            get
            {
                // Because this is constant, ShowActionButton is true for any list that holds one
                // of these rows.
                return true;
            }
        }

        public bool IsCombo
        {
            get
            {
                return false;
            }
        }

        public virtual bool ShowAddButton
        {
            get
            {
                // No add button by default; derived classes can override this and AddCommand.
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
    }//End
}

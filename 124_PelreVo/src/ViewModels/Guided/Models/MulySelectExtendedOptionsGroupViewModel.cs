/*
 * Lays out the rows of a multi-select option group. Each option with a positive quantity becomes
 * its own row, and the zero-quantity options feed one trailing single-select row for picking
 * another. Two trailing rows are built up front: one that may show an add button, and a spare
 * without it. Pressing add hides the first row's button and has this group swap in the spare,
 * which happens at most once.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using PelreVo.ViewModels.Guided.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;


namespace PelreVo.ViewModels.Guided.Models
{
    internal class LastRowForMutySelect : SingleSelectExtendedOptionsGroupViewModel
    {
        /// <summary>
        /// Group that owns this row. It must be set before add is pressed, which the group's
        /// constructor does through the object initializer.
        /// </summary>
        internal MulySelectExtendedOptionsGroupViewModel _Container;
        internal bool _ShowAddButton = true;
        public LastRowForMutySelect(ExtendedOptionalGroup group, ConfiguratorClientViewModel configuratorClientViewModel, IEnumerable<Option> optionsCollection) : base(group, configuratorClientViewModel, optionsCollection)
        {
        }

        private CommandHandler _AddCommand;
        public override CommandHandler AddCommand
        {
            get
            {
                if (this._AddCommand == null)
                {
                    // CanPressAdd() is evaluated once, when the command is first requested, so the
                    // command's enabled value is fixed at that moment.
                    this._AddCommand = new CommandHandler(() => PressAdd(), CanPressAdd());
                }
                return this._AddCommand;
            }
        }

        public override bool ShowAddButton
        {
            get
            {
                return _ShowAddButton;
            }
        }

        /// <summary>
        /// Clears the flag before notifying the container, so presses after the first do nothing.
        /// </summary>
        private void PressAdd()
        {
            if (_ShowAddButton)
            {
                _ShowAddButton = false;
                _Container.NotifyAdd();
            }
        }

        private bool CanPressAdd()
        {
            return true;
        }
    }

    public class MulySelectExtendedOptionsGroupViewModel :
        ExtendedOptionsGroupViewModel, IProductSelectorGroup
    {
        public MulySelectExtendedOptionsGroupViewModel(ExtendedOptionalGroup group, ConfiguratorClientViewModel configuratorClientViewModel) : base(group, configuratorClientViewModel, null)
        {

            if (group?.Options != null)
            {
                var selFilter = group?.Options.Where(cur => cur.Qty > 0).ToList();
                if (selFilter != null)
                {
                    // SelectedOptions and ContentList receive separate view model objects built
                    // from the same options.
                    this._SelectedOptions = new ObservableCollection<OptionsViewModel>(
                        selFilter.Select(cur => new MulySelectOptionsViewModel(cur, configuratorClientViewModel, this)));
                    foreach (var curItem in selFilter)
                    {
                        this._ContentList.Add(new MulySelectOptionsViewModel(curItem, configuratorClientViewModel, this));
                    }
                }

                // Zero-quantity options are the choices left for the trailing row. When none
                // remain, no trailing row is created and NewSelection stays null.
                var noneFilterItems = group.Options.Where(cur => cur.Qty == 0).ToList();
                if (noneFilterItems != null && noneFilterItems.Any())
                {
                    var useAddButton = true;
                    // ContentList holds only the selected rows here, so the add button shows only
                    // when an option is already chosen. For example, quantities 2 and 0 give one
                    // row plus a trailing row with the button, while all zeros give a trailing row
                    // without it.
                    this._NewSelection = new LastRowForMutySelect(group, configuratorClientViewModel, noneFilterItems)
                    {
                        _ShowAddButton = useAddButton && this._ContentList.Any(),
                        _Container = this
                    };
                    if (useAddButton)
                    {
                        // Spare trailing row with its button hidden; NotifyAdd swaps it in after
                        // the first add.
                        this.replaceAdd = new LastRowForMutySelect(group, configuratorClientViewModel, noneFilterItems)
                        {
                            _ShowAddButton = false,
                            _Container = this
                        };
                    }
                    this._ContentList.Add(this._NewSelection);
                }
            }
        }
        private ObservableCollection<OptionsViewModel> _SelectedOptions;
        public ObservableCollection<OptionsViewModel> SelectedOptions
        {
            get
            {
                return this._SelectedOptions;
            }
        }

        LastRowForMutySelect replaceAdd;
        /// <summary>
        /// Replaces the trailing row with the spare and then clears the spare. Only the first call
        /// changes anything; later calls find replaceAdd null and return.
        /// </summary>
        public void NotifyAdd()
        {
            if (this.replaceAdd != null && this._NewSelection != null)
            {
                this._ContentList.Remove(this._NewSelection);
                this._ContentList.Add(this.replaceAdd);
                this._NewSelection = this.replaceAdd;
                this.replaceAdd = null;

                this.RaisePropertyChanged(() => this.ContentList);
            }
        }

        public override bool ClearAllSuported
        {
            get
            {
                return true;
            }
        }


        private SingleSelectExtendedOptionsGroupViewModel _NewSelection;

        public SingleSelectExtendedOptionsGroupViewModel NewSelection
        {
            get { return _NewSelection; }
        }

        /// <summary>
        /// True only when the constructor found zero-quantity options to offer.
        /// </summary>
        public bool NewSelectionVisible
        {
            get { return this.NewSelection != null; }
        }

        private ObservableCollection<IProductSelector> _ContentList = new ObservableCollection<IProductSelector>();
        public ObservableCollection<IProductSelector> ContentList
        {
            get
            {
                return this._ContentList;
            }
        }


        public object QtyColumnWidth
        {
            get
            {
                return "Auto";
            }
        }

        public bool ShowActionButton
        {
            get
            {
                return this.ContentList.ShowActionButton();
            }
        }
    }// end

}

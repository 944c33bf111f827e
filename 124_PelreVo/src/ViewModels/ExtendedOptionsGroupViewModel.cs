/*
 * Extends the option-group view model with a factory, Create, that picks a subclass from the
 * group's behavior type. It fills the option list either from an explicit option sequence or from
 * the group's own options. Selection is read from option state: the first option with a positive
 * Qty drives the clear-all features, and the first multi-checked option is the selected node.
 * Visibility flags, pricing texts and disclaimer values are read straight from the wrapped group
 * and its behavior.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using PelreVo.ViewModels.Guided.Models;

namespace PelreVo.ViewModels
{
    public class ExtendedOptionsGroupViewModel : OptionsGroupViewModel
    {
        /// <summary>
        /// Created lazily on first access. CommandHandler stores CanDeleteExecute() as a plain bool
        /// at that moment, so later selection changes do not change whether the command can run.
        /// </summary>
        private CommandHandler _deleteAllCommand;
        protected ObservableCollection<ExtendedOptionsGroupViewModel> _children;

        public CommandHandler DeleteAllCommand
        {
            get
            {
                if (_deleteAllCommand == null)
                {
                    _deleteAllCommand = new CommandHandler(() => DeleteAll(), CanDeleteExecute());
                }

                return _deleteAllCommand;
            }
        }
  
        /// <summary>
        /// Asks the client view model to clear the whole selection for this group's item. It does
        /// nothing when either the group or its item is null.
        /// </summary>
        private void DeleteAll()
        {
            if (OptionalGroup?.OriginalItem != null)
            {
                _configuratorClientViewModel.ClearSelection(OptionalGroup?.OriginalItem);
            }
        }

        private bool CanDeleteExecute()
        {
            return GetSelectedWithQty() != null;

        }

        /// <summary>
        /// Returns null when the collection is null or no option has a Source with Qty above zero.
        /// For example, with Qty values [0, 2, 4] it returns the second option.
        /// </summary>
        protected OptionsViewModel GetSelectedWithQty()
        {
            return _optionsCollection?.FirstOrDefault(cur => cur.Source != null && cur.Source.Qty > 0);
        }

        /// <summary>
        /// Falls back to the first option whatever its quantity. It is null only when the
        /// collection is null or empty.
        /// </summary>
        protected OptionsViewModel GetSelected()
        {
            return GetSelectedWithQty() ?? _optionsCollection?.FirstOrDefault();
        }

        
        #region Relations

        /// <summary>
        /// An explicit options sequence takes precedence over group.Options. Each option is wrapped
        /// with this instance as its parent. The collection stays null when both sources are
        /// absent.
        /// </summary>
        internal ExtendedOptionsGroupViewModel(ExtendedOptionalGroup group, ConfiguratorClientViewModel configuratorClientViewModel, IEnumerable<Option> optionsCollection = null)
            : base(group, configuratorClientViewModel)
        {
            _optionsCollection = optionsCollection != null ? new ObservableCollection<OptionsViewModel>(optionsCollection.Select(cur =>
                 new OptionsViewModel((Option)cur, configuratorClientViewModel, this))) :
                                 group?.Options != null ? new ObservableCollection<OptionsViewModel>(group.Options.Select(cur =>
                                     new OptionsViewModel((Option)cur, configuratorClientViewModel, this))) :
                                     null;

        }



        /// <summary>
        /// Groups with SingleSelect or SingleSelectQty, MultiSelect or MultiSelectQty, and
        /// NumericTextBox behavior get their own subclass. A null group or any other behavior falls
        /// through to this base type, with options taken from the group.
        /// </summary>
        public static ExtendedOptionsGroupViewModel Create(ExtendedOptionalGroup group, ConfiguratorClientViewModel configuratorClientViewModel)
        {
            
            if (group != null && ((group.Behavior == BehaviorType.SingleSelect || group.Behavior == BehaviorType.SingleSelectQty)))
            {
                return new SingleSelectExtendedOptionsGroupViewModel(group, configuratorClientViewModel, null);
            }

            if (group != null && (group.Behavior == BehaviorType.MultiSelect ||
                                 group.Behavior == BehaviorType.MultiSelectQty))
            {
                return new MulySelectExtendedOptionsGroupViewModel(group, configuratorClientViewModel);
            }

            if (group != null && group.Behavior == BehaviorType.NumericTextBox)
            {
                return new NumericExtendedOptionsGroupViewModel(group, configuratorClientViewModel, null);
            }

            return new ExtendedOptionsGroupViewModel(group, configuratorClientViewModel, null);
        }

        /// <summary>
        /// Notifies only when a different collection reference is assigned. Changes inside the same
        /// collection do not raise Children.
        /// </summary>
        public ObservableCollection<ExtendedOptionsGroupViewModel> Children
        {
            get => _children;
            set
            {
                if (_children != value)
                {
                    _children = value;
                    RaisePropertyChanged(() => Children);
                }
            }
        }

        #endregion

        public string Disclaimer { get; set; }

        public bool IsUsage
        {
            // True only when the group is an ExtendedOptionalGroup whose IsUsage flag is set.
            get{ return OptionalGroup != null && (OptionalGroup is ExtendedOptionalGroup) && ((ExtendedOptionalGroup)OptionalGroup).IsUsage;}
        }

        public bool IsXAASTermsEndPaymets
        {
            get { return this.OptionalGroup is XAASExtendedOptionGroup; }
        }

        public virtual OptionsViewModel SelectedNode
        {
            // The setter only turns the new option's flag on and never clears an earlier one. The
            // getter returns the first checked option in collection order, so if an earlier option
            // is still checked, that option is returned instead of the one just assigned.
            get {  return OptionsCollection?.FirstOrDefault(cur => cur.IsMultiChecked);}
            set
            {
                // Assigning null sets no flag.
                if (OptionsCollection?.FirstOrDefault(cur => cur.IsMultiChecked) != value)
                {
                    if (value != null)
                    {
                        value.IsMultiChecked = true;
                    }
                    RaisePropertyChanged(() => SelectedNode);
                }
            }
        }

        /// <summary>
        /// Writes go into the first option's Qty, and with an empty or null collection they are
        /// dropped. No change notification is raised here. For example, with options [A (Qty 2),
        /// B], setting 5 makes A.Qty 5 and the getter then returns 5.
        /// </summary>
        public virtual int NumericValue
        {
            get { return GetNumericValue(); }
            set
            {
                if (GetNumericValue() != value)
                {
                    var first = OptionsCollection?.FirstOrDefault();
                    if (first != null)
                    {
                        first.Qty = value;
                    }
                }
            }
        }

        public bool IsSingleSelectGroup => OptionalGroup != null && OptionalGroup.Behavior.IsSingleSelectGroup();
        public bool IsMultySelectGroup => OptionalGroup != null && OptionalGroup.Behavior.IsMultySelectGroup();
        public bool IsQuestion => OptionalGroup != null && OptionalGroup.Behavior.IsQuestion();
        public bool IsRadioOrCheckBox => OptionalGroup != null && OptionalGroup.Behavior.IsRadioOrCheckBox();

        protected virtual int GetNumericValue()
        {
            // Returns 0 when the collection is null or empty.
            return OptionsCollection?.FirstOrDefault()?.Qty ?? 0;
        }

        public virtual bool ClearAllSuported { get { return false; } }

        public bool ShowQuantity => OptionalGroup != null && OptionalGroup.Behavior.ShowQuantity();

        /// <summary>
        /// Requires single- or multi-select behavior and at least one option whose Source has Qty
        /// above zero.
        /// </summary>
        public bool ClearAllVisible { get { return (IsSingleSelectGroup || IsMultySelectGroup) &&
                                                   GetSelectedWithQty() != null; } }

        public string PricePostfix { get { return (OptionalGroup as ExtendedOptionalGroup)?.GetPricePostfix() ?? string.Empty; } }
        public string EmptyPricingPostfix
        {
            get
            {
                // Without a price postfix no hint text is shown. Otherwise the hint asks for a
                // quantity only when the behavior shows quantities.
                if (string.IsNullOrEmpty(PricePostfix))
                {
                    return string.Empty;
                }

                if (!ShowQuantity)
                {
                    return "Select to see List Price";
                }

                return "Select and enter Qty to see List Price";
            }
        }

        public string WarnDisclaimer 
        { 
            get { return (OptionalGroup as ExtendedOptionalGroup)?.WarnDisclaimer;} 
        }

        /// <summary>
        /// True when the warning text is non-empty. That also means false when the group is not an
        /// ExtendedOptionalGroup.
        /// </summary>
        public bool WarnDisclaimerVisibility { get { return !String.IsNullOrEmpty(WarnDisclaimer); } }
    }
}

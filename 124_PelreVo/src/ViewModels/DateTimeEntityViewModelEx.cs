/*
 * Extends the single-date view model with a nullable value that is null while the entity is
 * disabled, an enabled flag that maps to a quantity of 1 or 0, a caption, and a reset command.
 * Edits go to the configurator client and are not written into the entity here; Invalidate
 * re-raises the bound properties and rebuilds the reset command so the view picks up the entity's
 * new state. The start and end subclasses override ValueEx and IsCheckEnabled to coordinate with
 * their sibling inside a DateTimeRangeViewModel.
 */
using PelreVo.Commands;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;

namespace PelreVo.ViewModels
{
    public class DateTimeEntityViewModelEx : DateTimeEntityViewModel
    {

        /// <summary>
        /// Cached command; Invalidate clears it so the next read builds a new one.
        /// </summary>
        CommandHandler _ResetCommand;
        /// <summary>
        /// Set by the start and end subclasses to the range that owns them; it stays null in this
        /// base class.
        /// </summary>
        protected DateTimeRangeViewModel container;

        public CommandHandler ResetCommand
        {
            get
            {

                if(_ResetCommand == null)
                {
                    // The can-execute value is read when the command is created; Invalidate
                    // recreates it so it follows later changes to ValueEx.
                    _ResetCommand = new CommandHandler(()=>Reset(), CanResetExecute());
                }
                return _ResetCommand;
            }

        }

        /// <summary>
        /// Reset is allowed only while a date is present, i.e. while the entity is enabled.
        /// </summary>
        private bool CanResetExecute()
        {
            return ValueEx.HasValue;
        }

        private void Reset()
        {
            // Goes through the virtual ValueEx setter, so a start or end view model sends the
            // cleared date together with its range partner.
            ValueEx = null;
        }

        public DateTimeEntityViewModelEx(DateTimeEntity entity, ConfiguratorClientViewModel configuatorClientViewModel, ExtendedOptionsGroupViewModel group)
           : base(entity, configuatorClientViewModel, group)
        {

        }

        public string Caption
        {
            get;
            protected set;
        }
        public virtual bool IsEnabled
        {
            get
            {
                return entity.ValueEnabled;
            }
            set
            {
                if (value != entity.ValueEnabled)
                {
                    // Checking the box sends quantity 1 and unchecking sends 0 through SetQty; the
                    // new state is shown after Invalidate re-raises IsEnabled.
                    var qty = value ? 1 : 0;
                    configuatorClientViewModel.SetQty(entity.OriginalItem, qty);
                   
                }
            }
        }

        public virtual DateTime? ValueEx 
        {
            get
            {
                if (entity.ValueEnabled == false)
                    return null;
                else
                    return entity.Value;
            }
            set
            {
                if (value != entity.Value && entity.OriginalItem != null)
                {
                    configuatorClientViewModel.SetDateRange(entity.OriginalItem, value, null);
                    
                }
            }
        }

        public string DisplayDateValue
        {
            get
            {
                // A missing value shows placeholder text; otherwise the date is formatted with
                // DateTime.ToString under the current culture.
                if (ValueEx.HasValue == false)
                    return "Select a date";
                else
                    return ValueEx.Value.ToString();
            }
        }

        public void Invalidate()
        {
            RaisePropertyChanged(() => ValueEx);
            RaisePropertyChanged(() => IsEnabled);
            _ResetCommand = null;
            RaisePropertyChanged(() => ResetCommand);
        }
        /// <summary>
        /// Always true here; the end-date subclass ties it to the start date.
        /// </summary>
        public virtual bool IsCheckEnabled
        {
            get
            {
                return true;
            }
        }

    }
}

using DevExpress.Mvvm;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;


namespace NDUIApp.WPF.ViewModels
{
    /// <summary>
    /// Base for editors. Keeps a list of error messages per property for INotifyDataErrorInfo.
    /// Subclasses fill _errors, then call SetHasErrors and RaiseErrorsChanged.
    /// </summary>
    public class ViewModelBaseWithErrorNitification : ViewModelBase, INotifyDataErrorInfo
    {
        #region input

        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion output declaration
        #region field
        /// <summary>
        /// core error container.name of propety as key
        /// </summary>
        protected Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

        bool _hasErrors;

        bool _isNewItem;

        #endregion field

        #region event

        /// <summary>
        /// raised when any property has errors
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        #endregion event

        #region ctor

        /// <summary>
        /// the standard ctor
        /// </summary>
        public ViewModelBaseWithErrorNitification()
        {

        }

        #endregion ctor

        #region properties

        /// <summary>
        /// whether we have any errors
        /// </summary>
        public virtual bool HasErrors
        {
            get => _hasErrors;
            set
            {
                if (_hasErrors != value)
                {
                    _hasErrors = value;
                    RaisePropertyChanged(nameof(HasErrors));
                }
            }
        }

        #endregion properties

        #region method

        /// <summary>
        /// interface reqquest;get all errors of a various property
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            // Null for an empty name or a property with no errors, so entity-level queries never
            // return errors.
            if (string.IsNullOrEmpty(propertyName) || !_errors.ContainsKey(propertyName))
                return null;

            return _errors[propertyName];
        }

        /// <summary>
        /// check if we have any errors
        /// </summary>
        protected void SetHasErrors() => HasErrors = _errors.Count > 0;

        protected void RaiseErrorsChanged(string propertyName)
        {
            // One event per property. With no subscribers nothing happens.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }


        #endregion method

        /// <summary>
        /// whether we are creating a new element; not all items required
        /// </summary>
        public bool IsNewItem
        {
            get => _isNewItem; set
            {
                if (value != _isNewItem)
                {
                    // Raises nothing. NotifyIsNew must be called for bindings to see IsNewItem and
                    // Title change.
                    _isNewItem = value;

                }
            }
        }

        /// <summary>
        /// returns the text for the detailed view of selected element
        /// </summary>
        public virtual string Caption => string.Empty;

        /// <summary>
        /// returns a title to describe what we are saving in the presentation
        /// </summary>
        public virtual string Title
        {
            get
            {
                // With Caption "SNMP Credentials" this gives "SNMP Credentials Settings" for an
                // existing item and "Add SNMP Credentials" for a new one.
                if (string.IsNullOrEmpty(Caption))
                    return string.Empty;

                if (!IsNewItem)
                    return Caption + " Settings";

                return "Add " + Caption;
            }
        }

        /// <summary>
        /// makes shore the caption text is relient on the isnewitem
        /// </summary>
        internal void NotifyIsNew()
        {
            // Title derives from IsNewItem, so both are raised.
            RaisePropertiesChanged(nameof(IsNewItem));
            RaisePropertiesChanged(nameof(Title));
        }

    

        /// <summary>
        /// Prepare the model fields before open an existing model
        /// </summary>
        public virtual void PrepareForOpen()
        {

        }
    }
}

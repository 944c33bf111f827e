/*
 * Backs a message box view with a single bindable Message string. In the designer, both
 * constructors show placeholder text instead of a real message, and outside the designer the
 * parameterless constructor leaves Message null.
 */
using NDEngine.Utils;
using System;
using log4net;
using System.Reflection;
using DevExpress.Mvvm;

namespace NDUIApp.WPF.ViewModels
{
    public class CustomMessageBoxViewModel : ViewModelBase
    {
        private string _message;

        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CustomMessageBoxViewModel()
        {
            if (IsInDesignMode)
            {
                this.Message = "Bla bla bla message...";
            }
        }

        public CustomMessageBoxViewModel(String message)
        {
            if (IsInDesignMode)
            {
                this.Message = "Bla bla bla message...";
            }
            else
            {
                this.Message = message;
            }
        }

        public String Message
        {
            get
            {
                return _message;
            }
            set
            {
                // Notifies bindings only when the text actually changes.
                if (_message != value)
                {
                    _message = value;
                    RaisePropertyChanged("Message");
                }
            }
        }
    }

}

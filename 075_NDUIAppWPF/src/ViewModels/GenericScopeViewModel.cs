/*
 * Abstract base for scope view models on the error-notifying base. Subclasses override
 * ItemGroupName and ItemGroupIndex, which otherwise read null and 0, and IsMandatyory, which reads
 * true unless overridden.
 */
using DevExpress.Mvvm;
using log4net;
using System;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using RangeValidationError = System.Tuple<System.Net.IPAddress, System.Net.IPAddress, int, string, string>;
using NDEngine.General;
using NDEngine.General;
using NDEngine.General.Ranges;


namespace NDUIApp.WPF.ViewModels
{
    public abstract class GenericScopeViewModel : ViewModelBaseWithErrorNitification
    {
        #region Public Properties

        public virtual string ItemGroupName { get; }
        public virtual int ItemGroupIndex { get; }
        public virtual bool IsMandatyory => true;

        #endregion
    }
}

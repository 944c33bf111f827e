using System.ComponentModel;

namespace Solbetia.WpfControls.Base.MVVM
{
    /// <summary>
    ///     A base type for ViewModel objects.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ViewModelBase">ViewModelBase</see> class.
        /// </summary>
        protected ViewModelBase()
        {
        }

        /// <summary>
        ///     Notifies clients that a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Raises the <see cref="PropertyChanged">PropertyChanged</see> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that got changed</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            // The null-conditional call reads the delegate once, so a handler removed on another
            // thread between check and call cannot cause a null reference.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

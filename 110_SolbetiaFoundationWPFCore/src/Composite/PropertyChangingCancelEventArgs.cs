using System.ComponentModel;

namespace Solbetia.Foundation.WPF.Core.Composite
{
    public class PropertyChangingCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Setting Cancel to true lets a handler veto the change of this property.
        /// </summary>
        private string _propertyName;
        /// <summary>
        /// Gets the name of the property for the event.
        /// </summary>
        public string PropertyName
        {
            get { return _propertyName; }
        }
        /// <summary>
        /// Creates a new instance of the PropertyChangingCancelEventArgs class.
        /// </summary>
        /// <param name="propertyName">The name of the property for the event.</param>
        public PropertyChangingCancelEventArgs(string propertyName)
        {
            // The name is stored exactly as given, including null.
            _propertyName = propertyName;
        }
    }
}

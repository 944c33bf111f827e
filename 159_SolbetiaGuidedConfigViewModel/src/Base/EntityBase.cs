/*
 * Base for view-model items: holds display text in the public NameValue field, exposed read-only
 * as Name, plus the service ItemIdentifier the item mirrors.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;
using System.ComponentModel;

namespace Solbetia.Guided.Config.ViewModel.Base
{
    public class EntityBase : INotifyPropertyChanged
    {
        public String NameValue = string.Empty;
        public ItemIdentifier OriginalItem;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given property name; does nothing when there are no
        /// subscribers.
        /// </summary>
        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public string Name
        {
            get { return NameValue; }
        }
    }
}

/*
 * View model behind the configuration window that holds the device tree collection and drives the
 * error panel. When MainControl loads, it gives this view model the main control and the error
 * control. The errors command then copies the message list into the error panel's view model,
 * sizes the panel from the main control's current height and shows it. The command reads Control
 * and ErrorControl, so it works only after that load step has run.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using Solbetia.DeviceConfiguration.Models;
using Solbetia.DeviceConfiguration.Views;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Base.MVVM;

namespace Solbetia.DeviceConfiguration.ViewModels
{
    public class DeviceConfigurationVm : ViewModelBase
    {
        private ObservableCollection<DeviceTreeItem> _consolidateItems;
        private ICommand _errorsButtonEvent;

        public DeviceConfigurationVm(ObservableCollection<DeviceTreeItem> list)
        {
            ErrorControlViewModel = new ErrorControlVm();
            ConsolidateItemsCollection = list;
        }

        public ObservableCollection<DeviceTreeItem> ConsolidateItemsCollection
        {
            get { return _consolidateItems; }
            set
            {
                if (ConsolidateItemsCollection != value)
                {
                    _consolidateItems = value;
                    RaisePropertyChanged("ConsolidateItemsCollection");
                }
            }
        }

        public UserControl Control { get; set; }
        public UserControl ErrorControl { get; set; }
        public ErrorControlVm ErrorControlViewModel { get; set; }
        /// <summary>
        /// The command is created on first read and cached, so every binding gets the same
        /// instance.
        /// </summary>
        public ICommand ErrorsButtonEvent => _errorsButtonEvent ?? (_errorsButtonEvent = new RelayCommand(param => ErrorsButtonEventExecute()));

        private void ErrorsButtonEventExecute()
        {
            // Messages must be set before ControlHeight because the height setter counts the
            // messages.
            ErrorControlViewModel.Messages = new ObservableCollection<ErrorMessageData>(ErrorMessages);
            ErrorControlViewModel.ControlHeight = Control.ActualHeight;
            ErrorControl.DataContext = ErrorControlViewModel;
            ((ErrorControl)ErrorControl).Show(ErrorControlViewModel.ControlHeight);
        }

        public static List<ErrorMessageData> ErrorMessages
        {
            get
            {
                // A new list of four fixed entries is built on every read, so no two callers share
                // one instance.
                var list = new List<ErrorMessageData>
                {
                    new ErrorMessageData("erro1 To protect against\ncomputer viruses, e-m", 1),
                    new ErrorMessageData("erro2 To protect against computer viruses\ne-merro1 To protect against computer viruses,\n e-merro1 To protect against computer viruses", 2),
                    new ErrorMessageData("erro3 To protect against \ncomputer viruses, e-m", 3),
                    new ErrorMessageData("erro6 To protect against \ncomputer viruses, e-m", 6),
                };
                return list;
            }
        }
    }
}

/*
 * View model for the error panel: the message list and a panel height limited by how many messages
 * there are.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Solbetia.DeviceConfiguration.Models;
using Solbetia.WpfControls.Base.MVVM;

namespace Solbetia.DeviceConfiguration.ViewModels
{
    public class ErrorControlVm : ViewModelBase
    {
        private const int TopDefault = 100;
        private const int ErrorMessageControlHeight = 70;
        private const int ErrorMessageHeight = 80;
        private ObservableCollection<ErrorMessageData> _messages;
        private double _controlHeight;

        public ErrorControlVm(List<ErrorMessageData> messages = null)
        {
            // With no messages the collection stays null, so ControlHeight must not be set until
            // Messages has been assigned.
            if (messages == null) return;
            Messages = new ObservableCollection<ErrorMessageData>(messages);
        }

        public ObservableCollection<ErrorMessageData> Messages
        {
            get { return _messages; }
            set
            {
                _messages = value;
                RaisePropertyChanged("Messages");
            }
        }

        public double ControlHeight
        {
            get { return _controlHeight; }
            set
            {
                // The height is the smaller of the available height minus a 100 top margin and 80
                // per message. For example, a 500 control with 4 messages gives min(400, 320) =
                // 320.
                _controlHeight = Math.Min(value - TopDefault, Messages.Count * ErrorMessageHeight);
                RaisePropertyChanged("ControlHeight");
            }
        }
    }
}

using System;
using System.Windows.Input;

namespace UpdaterClientUI.ViewModels
{
    /// <summary>
    /// One entry of the tray icon's context menu (a null entry in the list is a separator):
    /// its text, command and command parameter, and whether it is the bold default entry.
    /// </summary>
    public class MenuItemVm
    {
        public MenuItemVm(string header, ICommand command, bool isDefault, string iconPath)
        {
            Header = header;
            Command = command;
            IsDefault = isDefault;
            IconPath = iconPath;
        }

        public MenuItemVm(string header, ICommand command, Guid appId)
        {
            Header = header;
            Command = command;
            CommandParameter = appId;
        }

        public string Header { get; }

        public ICommand Command { get; }

        public object CommandParameter { get; }

        public bool IsDefault { get; }

        public string IconPath { get; }
    }
}

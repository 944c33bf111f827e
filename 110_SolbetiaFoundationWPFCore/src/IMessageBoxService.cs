/*
 * Message box contract with six ShowMessageBox overloads, each adding one parameter to the
 * previous one: text, caption, buttons, icon, default result and options, in the order used by
 * WPF's MessageBox.Show. Each returns a MessageBoxResult.
 */
using System.Windows;

namespace Solbetia.Foundation.WPF.Core 
{
    /// <summary>
    ///  Defines methods that implement message dialog.
    /// </summary>
    public interface IMessageBoxService 
    {
        MessageBoxResult ShowMessageBox(string messageBoxText);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage icon);
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult);
        /// <summary>
        /// Richest overload, carrying every parameter the shorter ones take plus MessageBoxOptions.
        /// </summary>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options);
    }
}

using System;
using System.Windows;
using Solbetia.Foundation.WPF.Core.Composite;

namespace Solbetia.Foundation.WPF.Core 
{
    /// <summary>
    /// Contains methods that implement dialog - display logic.
    /// </summary>
    public interface IDialogService : IMessageBoxService 
    {
        /// <summary>
        /// Shows modal dialog window.
        /// </summary>
        /// <param name="dialogParams">Dialog params.</param>
        /// <returns>Dialog result.</returns>
        bool ShowDialog(ShowDialogParams dialogParams);
        /// <summary>
        /// Shows modal dialog window.
        /// </summary>
        /// <param name="title">Dialog title. If not specified - localized default implies to be used.</param>
        /// <param name="viewModel">The view model instance.</param>
        /// <param name="view">The view instance.</param>
        /// <param name="asModal">if set to <c>true</c> [show as modal dialog].</param>
        /// <param name="resizeMode">Resize mode.</param>
        /// <param name="closeCallback">The close callback.</param>
        /// <returns>Dialog result.</returns>
        [Obsolete("This method is obsolete. Please use ShowDialog(ShowDialogParams dialogParams) overload instead.")]
        bool ShowDialog(string title, object viewModel, object view, bool asModal, ResizeMode resizeMode, Action<bool> closeCallback);
        /// <summary>
        /// Shows modal dialog window.
        /// </summary>
        /// <param name="title">Dialog title. If not specified - localized default implies to be used.</param>
        /// <param name="viewModel">The view model instance.</param>
        /// <param name="view">The view instance.</param>
        /// <param name="asModal">if set to <c>true</c> [show as modal dialog].</param>
        /// <param name="resizeMode">Resize mode.</param>
        /// <param name="startupLocation">The startup location.</param>
        /// <param name="closeCallback">The close callback.</param>
        /// <returns>Dialog result.</returns>
        [Obsolete("This method is obsolete. Please use ShowDialog(ShowDialogParams dialogParams) overload instead.")]
        bool ShowDialog(string title, object viewModel, object view, bool asModal, ResizeMode resizeMode, WindowStartupLocation startupLocation, Action<bool> closeCallback);

        /// <summary>
        /// Closes the dialog showing the given view model with the given result;
        /// ViewModelBase.CloseDialog calls this through the service resolver.
        /// </summary>
        void CloseDialog(ViewModelBase viewModel, bool result);
    }
}

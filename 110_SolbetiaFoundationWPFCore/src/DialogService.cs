/*
 * Shows view models in dialog windows and message boxes through one shared exported instance.
 * ShowDialog puts the view in a DialogWindow owned by the active window, records the window in a
 * dictionary keyed by view model, and stores the close callback on the window as an attached
 * property. CloseDialog finds the window by view model. For a modal window it sets DialogResult,
 * which closes it. For a modeless window it calls the callback itself. OnDialogWindowClosed runs
 * on every close, calls any callback still attached and drops the dictionary entry. The message
 * box overloads fill in defaults and delegate to DXMessageBox.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Core;
using Solbetia.Foundation.WPF.Core.Composite;

namespace Solbetia.Foundation.WPF.Core {
    [Export(typeof(IDialogService))]
    [Export(typeof(IMessageBoxService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class DialogService : IDialogService, IMessageBoxService {
        /// <summary>
        /// Keyed by view model; showing a second dialog for the same view model overwrites the
        /// entry, so CloseDialog reaches only the latest window.
        /// </summary>
        Dictionary<object, DialogWindow> _openedDialogs = new Dictionary<object, DialogWindow>();

        /// <summary>
        /// Holds each window's close callback on the window itself, so the single shared Closed
        /// handler can find the callback for whichever window closed.
        /// </summary>
        static readonly DependencyProperty CloseCallbackProperty;
        static DialogService() {
            CloseCallbackProperty = DependencyProperty.RegisterAttached("CloseCallback", typeof(Action<bool>), typeof(DialogService));
        }

        #region Implementation of IDialogService
        public bool ShowDialog(ShowDialogParams dialogParams) {
            // Owner is the first active application window, or null when none is active;
            // SizeToContent makes the window take the size of its view.
            DialogWindow dialogWindow = new DialogWindow() {
                Content = dialogParams.View,
                DataContext = dialogParams.ViewModel,
                WindowStartupLocation = dialogParams.StartupLocation,
                SizeToContent = SizeToContent.WidthAndHeight,
                Title = dialogParams.Title,
                ResizeMode = dialogParams.ResizeMode,
                ShowInTaskbar = false,
                Owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(wnd => wnd.IsActive)
            };
            // The callback, the Closed handler and the dictionary entry are all set before
            // showing, because a modal ShowDialog blocks until the window closes and CloseDialog
            // may be called during that time.
            dialogWindow.SetValue(CloseCallbackProperty, dialogParams.CloseCallback);
            dialogWindow.Closed += OnDialogWindowClosed;
            _openedDialogs[dialogParams.ViewModel] = dialogWindow;
            // A modeless dialog returns at once with false; for a modal one, a null result from
            // ShowDialog also becomes false.
            bool? dialogResult = false;
            if (dialogParams.AsModal)
                dialogResult = dialogWindow.ShowDialog();
            else {
                dialogWindow.Show();
            }
            return dialogResult != null && (bool)dialogResult;
        }

        /// <summary>
        /// Same as the parameter-object overload, with the startup location fixed to CenterScreen.
        /// </summary>
        [Obsolete("This method is obsolete. Please use ShowDialog(ShowDialogParams dialogParams) overload instead.")]
        public bool ShowDialog(string title, object viewModel, object view, bool asModal, ResizeMode resizeMode, Action<bool> closeCallback) {
            var p = new ShowDialogParams() {
                AsModal = asModal,
                CloseCallback = closeCallback,
                ResizeMode = resizeMode,
                StartupLocation = WindowStartupLocation.CenterScreen,
                Title = title,
                View = view,
                ViewModel = viewModel
            };
            return ShowDialog(p);
        }

        /// <summary>
        /// Copies every argument, including the startup location, into a ShowDialogParams and
        /// forwards it.
        /// </summary>
        [Obsolete("This method is obsolete. Please use ShowDialog(ShowDialogParams dialogParams) overload instead.")]
        public bool ShowDialog(string title, object viewModel, object view, bool asModal, ResizeMode resizeMode, WindowStartupLocation startupLocation, Action<bool> closeCallback) {
            var p = new ShowDialogParams() {
                AsModal = asModal,
                CloseCallback = closeCallback,
                ResizeMode = resizeMode,
                StartupLocation = startupLocation,
                Title = title,
                View = view,
                ViewModel = viewModel
            };
            return ShowDialog(p);
        }

        /// <summary>
        /// Does nothing when no window is registered for the view model.
        /// </summary>
        public void CloseDialog(ViewModelBase viewModel, bool result) {
            DialogWindow dialogWindow;
            if(_openedDialogs.TryGetValue(viewModel, out dialogWindow)) {
                try {
                    // On a window opened with ShowDialog this closes it, raising Closed so
                    // OnDialogWindowClosed passes DialogResult, here equal to result, to the
                    // callback.
                    dialogWindow.DialogResult = result;
                } catch(InvalidOperationException) {
                    // A modeless window has no DialogResult, so its callback receives the result directly.
                    var callback = dialogWindow.GetValue(CloseCallbackProperty) as Action<bool>;
                    // Clearing before Close stops OnDialogWindowClosed from calling the callback
                    // too, so it runs once and receives result instead of a DialogResult that was
                    // never set.
                    dialogWindow.ClearValue(CloseCallbackProperty);
                    dialogWindow.Close();
                    if(callback != null)
                        callback(result);
                }
            }
        }

        /// <summary>
        /// Runs for every close, whether it comes from CloseDialog or from the user.
        /// </summary>
        void OnDialogWindowClosed(object sender, EventArgs e) {
            DialogWindow closedDialogWindow = sender as DialogWindow;
            closedDialogWindow.Closed -= OnDialogWindowClosed;
            var callback = closedDialogWindow.GetValue(CloseCallbackProperty) as Action<bool>;
            // Only a DialogResult of true gives true; false and null both give false.
            if(callback != null)
                callback(closedDialogWindow.DialogResult == true);
            closedDialogWindow.ClearValue(CloseCallbackProperty);
            // DataContext is the view model set in ShowDialog, so this removes the entry keyed by
            // it.
            _openedDialogs.Remove(closedDialogWindow.DataContext);
        }
        #endregion

        #region Implementation of IMessageBoxService
        /// <summary>
        /// Each shorter overload fills in the OK button, no icon, no default result and no options,
        /// ending in the six-argument version.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string messageBoxText) {
            return ShowMessageBox(messageBoxText, string.Empty, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
        }
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption) {
            return ShowMessageBox(messageBoxText, caption, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
        }
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons) {
            return ShowMessageBox(messageBoxText, caption, buttons, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.None);
        }
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage icon) {
            return ShowMessageBox(messageBoxText, caption, buttons, icon, MessageBoxResult.None, MessageBoxOptions.None);
        }
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult) {
            return ShowMessageBox(messageBoxText, caption, buttons, icon, defaultResult, MessageBoxOptions.None);
        }
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options) {
            return DXMessageBox.Show(messageBoxText, caption, buttons, icon, defaultResult, options);
        }
        #endregion
    }

    /// <summary>
    /// Window type created by ShowDialog; OnDialogWindowClosed casts the sender to it.
    /// </summary>
    class DialogWindow : DXWindow {
        public DialogWindow() {
        }
    }

    /// <summary>
    /// Holds ShowDialog's arguments. Fields that are never set keep their defaults: StartupLocation
    /// is Manual, ResizeMode is NoResize and AsModal is false, so the dialog is modeless.
    /// </summary>
    public class ShowDialogParams {
        #region Fields
        string _title;
        object _viewModel;
        object _view;
        bool _asModal;
        ResizeMode _resizeMode;
        Action<bool> _closeCallback;
        WindowStartupLocation _startupLocation;
        #endregion

        public WindowStartupLocation StartupLocation {
            get { return _startupLocation; }
            set { _startupLocation = value; }
        }

        public string Title {
            get { return _title; }
            set { _title = value; }
        }

        public object ViewModel {
            get { return _viewModel; }
            set { _viewModel = value; }
        }

        public object View {
            get { return _view; }
            set { _view = value; }
        }

        public bool AsModal {
            get { return _asModal; }
            set { _asModal = value; }
        }

        public ResizeMode ResizeMode {
            get { return _resizeMode; }
            set { _resizeMode = value; }
        }

        public Action<bool> CloseCallback {
            get { return _closeCallback; }
            set { _closeCallback = value; }
        }
    }
}

/*
 * Combines Pb, Tb and a button that reveals the entered text only while the mouse is held down on
 * it. EditValue is the shared value. The constructor binds Pb's text to EditValue two-way with
 * validation turned on. The control then reports the validation errors attached to itself through
 * INotifyDataErrorInfo. It raises ErrorsChanged whenever EditValue changes or a binding validation
 * error reaches its handler. Disabling the control hides Pb and the button.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace NDUIApp.WPF.Controls
{
    /// <summary>
    /// Interaction logic for PasswordBoxWithEyeControl.xaml
    /// </summary>
    public partial class PasswordBoxWithEyeControl : UserControl, INotifyDataErrorInfo, INotifyPropertyChanged
    {
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Answers only for "EditValue" and returns null for any other name. It reads the WPF
        /// validation errors attached to this control and wraps the first error's content in a
        /// one-item list. It returns null when there is no error or the error text is empty.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            IEnumerable result = null;
            string errorMessage = null;

            if (propertyName == "EditValue")
            {
                // For Pb textbox validation
                if (Validation.GetErrors(this).Count == 0)
                {
                    errorMessage = string.Empty;
                }
                else
                {
                    // The null-conditional chain turns missing error content into null, which the
                    // next check treats the same as no error.
                    errorMessage = Validation.GetErrors(this)?.FirstOrDefault()?.ErrorContent?.ToString();
                }

                if (string.IsNullOrEmpty(errorMessage))
                {
                    result = null;
                }
                else
                {
                    result = new List<string>() { errorMessage };
                }
            }

            return result;
        }

        public PasswordBoxWithEyeControl()
        {
            InitializeComponent();
            // Checks a fresh DependencyObject, so the test reads the general design-mode flag
            // rather than anything set on this control.
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                // With this control as the source, Pb's text and EditValue update each other.
                // Exceptions, IDataErrorInfo and INotifyDataErrorInfo results all become
                // validation errors, but the Validation.Error event is not raised for them.
                Binding bindingTb = new Binding
                {
                    Source = this,
                    Path = new PropertyPath("EditValue"),
                    Mode = BindingMode.TwoWay,
                    NotifyOnValidationError = false,
                    ValidatesOnExceptions = true,
                    ValidatesOnDataErrors = true,
                    ValidatesOnNotifyDataErrors = true
                };

                Pb.SetBinding(TextBox.TextProperty, bindingTb);
            }
        }

        /// <summary>
        /// Reads the same attached validation errors that GetErrors uses, so the two always agree.
        /// </summary>
        public bool HasErrors => Validation.GetErrors(this).Any();

        #region DependencyProperty

        /// <summary>
        /// The change callback turns every EditValue change into an ErrorsChanged notification, so
        /// consumers query GetErrors again.
        /// </summary>
        public static DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue",
            typeof(string), typeof(PasswordBoxWithEyeControl), new PropertyMetadata(null,
            (c1, c2) =>
            {
                ValuePropertyChangedCallback(c1, c2);
            }));

        public string EditValue
        {
            get => (string)GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public static void ValuePropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            (dependencyObject as PasswordBoxWithEyeControl)?.NotifyErrorsChanged(nameof(EditValue));
        }

        #endregion

        private void MyUserControl_BindingValidationError(object sender, ValidationErrorEventArgs e)
        {
            NotifyErrorsChanged(nameof(EditValue));
        }

        private void NotifyErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Pressing shows Tb, hides Pb and swaps the icon. Releasing reverses this. Hidden rather
        /// than Collapsed keeps the layout from shifting. If the template has no "ButtonImage"
        /// part, only visibility changes.
        /// </summary>
        private void Button_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Tb.Visibility = Visibility.Visible;
            Pb.Visibility = Visibility.Hidden;
            if (btn.Template?.FindName("ButtonImage", btn) is Image img)
            {
                img.Source = new BitmapImage(new Uri("../Resources/Icons/eye with cross.png", UriKind.RelativeOrAbsolute));
            }
        }

        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Tb.Visibility = Visibility.Hidden;
            Pb.Visibility = Visibility.Visible;
            if (btn.Template?.FindName("ButtonImage", btn) is Image img)
            {
                img.Source = new BitmapImage(new Uri("../Resources/Icons/eye.png", UriKind.RelativeOrAbsolute));
            }
        }

        private void Pb_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Tb is not changed here, so it keeps whatever visibility the mouse handlers last set.
        /// </summary>
        private void UserControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsEnabled)
            {
                Pb.Visibility = Visibility.Visible;
                btn.Visibility = Visibility.Visible;
            }
            else
            {
                btn.Visibility = Visibility.Hidden;
                Pb.Visibility = Visibility.Hidden;
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
    }
}

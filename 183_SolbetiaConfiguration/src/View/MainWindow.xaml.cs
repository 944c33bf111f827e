/*
 * Modal window that creates its own MainWindowVm as DataContext and forwards tree selection, Help,
 * OK and Cancel to it. OK closes with DialogResult true only when ApprovalExecute returns true.
 * Cancel closes only when CancelExecute returns true, so the view model can keep the window open.
 * Exceptions from either button are logged and the window stays open.
 */
namespace Solbetia.Configuration.View
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    using Solbetia.Configuration.ViewModel;

    using JalreTix;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// initializes a new instance of the <see cref="MainWindow" /> class.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            // Every handler reads its view model back from DataContext, so a DataContext of
            // another type makes them all do nothing.
            this.DataContext = new MainWindowVm();
            // Binding ApplicationCommands.Help on the window routes Help, F1 by default, from any
            // focused child to HelpExecuted.
            CommandBinding help = new CommandBinding(ApplicationCommands.Help);
            help.Executed += this.HelpExecuted;
            this.CommandBindings.Add(help);
        }

        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var vm = this.DataContext as MainWindowVm;
            if (vm != null)
            {
                vm.HelpExecute();
            }
        }

        private void optionsTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var vm = this.DataContext as MainWindowVm;
            if (vm != null)
            {
                // A selected item that is not an OptionItemVM sets SelectedItem to null.
                vm.SelectedItem = e.NewValue as OptionItemVM;
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var vm = this.DataContext as MainWindowVm;
                if (vm != null)
                {
                    if (vm.ApprovalExecute())
                    {
                        // This true is the value ShowDialog returns to the caller.
                        this.DialogResult = true;
                        this.Close();
                    }
                }
            }
            catch(Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var vm = this.DataContext as MainWindowVm;
                if (vm != null)
                {
                    if (vm.CancelExecute())
                    {
                        // DialogResult is left unset, so ShowDialog returns false to the caller.
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
        }
    }
}

/*
 * Drives a step-by-step advisor: a list of child view models, a selected index moved by next and
 * previous commands, and a finish command that subclasses override. When it is given a device, it
 * also builds a synchronizer whose scope and advisor source both come from one device adapter
 * factory. The constructor first creates the commands, then gives the advisor its own event
 * aggregator, then builds the synchronizer. Last, it hooks the static creation event, so child
 * view models built later share that aggregator until Dispose.
 */
using Microsoft.Practices.Prism.Events;
using ELTERIX.Advisors.Foundation.Synchronizer;
using ELTERIX.Advisors.Foundation.Synchronizer.Factory;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DevExpress.Mvvm;
using NreAPI;
using SynchronizableObject = ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.ISynchronizable;


namespace ELTERIX.Advisors.Foundation.ViewModel
{
    public class FoundationAdvisorViewModel : FoundationViewModel, IDisposable
    {
        protected DelegateCommand _moveNextCommand;
        protected DelegateCommand _movePrevCommand;
        protected DelegateCommand _finishCommand;


        /// <summary>
        /// Backing field for SelectedIndex. The public setter accepts any value, and only the next
        /// and previous commands keep it between 0 and the last child index.
        /// </summary>
        protected int _selectedIndex;
        private DeviceAdapterFactory _deviceAdapterFactory;
     
        public ObservableCollection<FoundationViewModel> AdvisorViewModels { get; protected set; }
        public BaseSynchronizer Synchronizer { get; protected set; }


        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                RaisePropertyChanged(nameof(SelectedIndex));
                // Both commands are queried again after each change. With three children, index 2
                // disables MoveNext and index 0 disables MovePrev.
                _moveNextCommand.RaiseCanExecuteChanged();
                _movePrevCommand.RaiseCanExecuteChanged();
            }
        }
        
        public ICommand MoveNext => _moveNextCommand;
        public ICommand MovePrev => _movePrevCommand;
        public ICommand Finish => _finishCommand;

        /// <summary>
        /// Without a device, the factory and Synchronizer stay null.
        /// </summary>
        public FoundationAdvisorViewModel() : this(null)
        {

        }

        public FoundationAdvisorViewModel(Device rootDevice)
        {
            // Runs first because the SelectedIndex setter calls into these commands and would fail
            // if they were still null.
            InitializeCommands();

            // The base constructor has already raised ClassInitialized, so another live advisor
            // may have handed this one its aggregator. This call replaces that aggregator with a
            // new one.
            InitializeEventAggregator(new EventAggregator());
            InitializeSynchronizer(rootDevice);
            InitializeAdvisorVMs();
        }

        private void InitializeSynchronizer(Device rootDevice)
        {
            if (rootDevice != null)
            {
                this._deviceAdapterFactory = new DeviceAdapterFactory(rootDevice);
                // The scope and the advisor source come from the same factory, so both are built
                // from the same root device.
                SynchronizableObject syncScope = this._deviceAdapterFactory.CreateScope();
                this.Synchronizer = new DXAdvisorSynchronizer(syncScope);
                this.Synchronizer.BaseObjectType = BaseSynchronizer.BaseObjectTypes.SiteAndSKUs;
                this.Synchronizer.AdvisorSource = this._deviceAdapterFactory.CreateWPFAdvisor();
            }
        }


        private void InitializeAdvisorVMs()
        {
            this.AdvisorViewModels = new ObservableCollection<FoundationViewModel>();
            // ClassInitialized is static, so every FoundationViewModel built after this point and
            // before Dispose gets this advisor's aggregator. With several advisors subscribed, the
            // last handler to run wins. This advisor's own base constructor already ran, so it
            // never triggers this handler.
            FoundationViewModel.ClassInitialized += new EventHandler(GARNOVEXViewModel_ClassInitialized);
        }

        /// <summary>
        /// Unsubscribes from the static ClassInitialized event, so a discarded advisor is no longer
        /// kept alive and no longer hands its aggregator to new view models.
        /// </summary>
        public void Dispose()
        {
            FoundationViewModel.ClassInitialized -= new EventHandler(GARNOVEXViewModel_ClassInitialized);
        }

        private void GARNOVEXViewModel_ClassInitialized(object sender, EventArgs e)
        {
            // Senders that are not FoundationViewModel instances are ignored.
            FoundationViewModel viewModel = sender as FoundationViewModel;
            if (viewModel != null)
            {
                viewModel.InitializeEventAggregator(this.EventAggregator);
            }
        }

        private void InitializeCommands()
        {
            _moveNextCommand = new DelegateCommand(ExecuteNextCommand, CanExecuteNextCommand);
            _movePrevCommand = new DelegateCommand(ExecutePrevCommand, CanExecutePrevCommand);
            _finishCommand = new DelegateCommand(ExecuteFinish, CanExecuteFinishCommand);
        }


        #region Commands

        private bool CanExecutePrevCommand()
        {
            return SelectedIndex > 0 ? true : false;
        }

        private void ExecutePrevCommand()
        {
            if (SelectedIndex > 0)
            {
                SelectedIndex--;
            }
        }

        private bool CanExecuteNextCommand()
        {
            // With no children, Count - 1 is -1, so MoveNext stays disabled at index 0.
            return SelectedIndex < AdvisorViewModels.Count - 1 ? true : false;
        }

        private void ExecuteNextCommand()
        {
            // The bound is checked again so that calling Execute directly cannot push the index
            // past the last child.
            if (SelectedIndex < AdvisorViewModels.Count - 1)
            {
                SelectedIndex++;
            }
        }

        /// <summary>
        /// Does nothing here. Subclasses override this method and CanExecuteFinishCommand to give
        /// Finish its behavior.
        /// </summary>
        public virtual void ExecuteFinish()
        {
            
        }

        public virtual bool CanExecuteFinishCommand()
        {
            return true;
        }


        #endregion
    }
}

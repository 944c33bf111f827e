namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    using Solbetia.WpfControls.Base.Commands;
    using Solbetia.WpfControls.Model.HubProjectRepository;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Input;

    /// <summary>
    /// View model that defines the actions related to the form.
    /// </summary>
    public class HubProjectStatusVm : ViewModelBase
    {
        /// <summary>
        /// List of projects.
        /// </summary>
        private ObservableCollection<HubProjectDx> _projects;

        /// <summary>
        /// Closes the form.
        /// </summary>
        private ICommand _closeCommand;

        /// <summary>
        /// View model for the wpf HubProjectStatus form.
        /// </summary>
        /// <param name="projects">The projects.</param>
        public HubProjectStatusVm(IEnumerable<HubProjectDx> projects)
        {
            // With null input Projects stays null and bound views show nothing.
            if (projects != null)
            {
                Projects = new ObservableCollection<HubProjectDx>(projects);
            }
        }

        /// <summary>
        /// Gets or sets the projects list.
        /// </summary>
        /// <value>The projects list.</value>
        public ObservableCollection<HubProjectDx> Projects
        {
            get
            {
                return _projects;
            }

            set
            {
                _projects = value;
                RaisePropertyChanged(() => Projects);
            }
        }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                // The command is created on first access and reused afterwards, so bindings always
                // get the same instance.
                return _closeCommand ?? (_closeCommand = new RelayCommand(param => CloseCommandExecute()));
            }
        }

        /// <summary>
        /// Cancels the dialog.
        /// </summary>
        protected virtual void CloseCommandExecute()
        {
        }
    }
}

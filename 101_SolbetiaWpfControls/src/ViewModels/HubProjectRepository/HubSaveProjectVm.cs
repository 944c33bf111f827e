namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    using Solbetia.WpfControls.Model.HubProjectRepository;

    /// <summary>
    /// Define the operations enabled by the view.
    /// </summary>
    public class HubSaveProjectVm : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HubSaveProjectVm"/> class.
        /// </summary>
        public HubSaveProjectVm()
        {
            // SaveProject must be non-null; ProjectName and ProjectDescription read and write
            // through it.
            SaveProject = new HubProjectDx();
        }

        /// <summary>
        /// Gets or sets the save project.
        /// </summary>
        /// <value>The save project.</value>
        public HubProjectDx SaveProject { get; set; }

        /// <summary>
        /// Gets or sets the name of the project.
        /// </summary>
        /// <value>The name of the project.</value>
        public string ProjectName
        {
            get
            {
                return SaveProject.Name;
            }

            set
            {
                // The name is written onto the shared HubProjectDx, so callers holding SaveProject
                // see the change directly.
                SaveProject.Name = value;
                RaisePropertyChanged(() => ProjectName);
            }
        }

        /// <summary>
        /// Gets or sets the project description.
        /// </summary>
        /// <value>The project description.</value>
        public string ProjectDescription
        {
            get
            {
                return SaveProject.Description;
            }

            set
            {
                SaveProject.Description = value;
                RaisePropertyChanged(() => ProjectDescription);
            }
        }
    }
}

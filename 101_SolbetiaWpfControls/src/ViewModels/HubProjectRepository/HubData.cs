namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the HubData in the current workspace.
    /// </summary>
    public class HubData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HubData"/> class.
        /// </summary>
        /// <param name="projects">The projects.</param>
        /// <param name="numOfProjects">The number of projects.</param>
        public HubData(IEnumerable<object> projects, int numOfProjects)
        {
            // The sequence is kept as given, not copied; NumProjects is stored separately and is
            // not derived from it.
            Projects = projects;
            NumProjects = numOfProjects;
        }

        /// <summary>
        /// Gets the projects.
        /// </summary>
        /// <value>The projects.</value>
        public IEnumerable<object> Projects { get; }

        /// <summary>
        /// Gets the number of projects.
        /// </summary>
        /// <value>The number of projects.</value>
        public int NumProjects { get; }
    }
}

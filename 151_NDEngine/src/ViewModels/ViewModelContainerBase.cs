/*
 * Base for view-model containers: each construction outside design mode replaces the static
 * BaseInstance, and subclasses must handle pause completion and finish.
 */
namespace NDEngine.ViewModels
{
    public abstract class ViewModelContainerBase : ViewModelBase
    {
        public static ViewModelContainerBase BaseInstance { get; private set; }

        // Abstract Functions
        public abstract void OnPauseCompleted();
        public abstract void OnFinish(bool stopped);

        // Constructor
        public ViewModelContainerBase()
        {
            if (!IsInDesignMode)
                BaseInstance = this;
        }
    }
}

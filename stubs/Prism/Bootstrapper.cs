// Stands in for Prism 4's Microsoft.Practices.Prism.Bootstrapper: the start-up sequence an application runs once;
// the container-specific steps are left to the derived bootstrapper (here only MefBootstrapper).
using System.Windows;

namespace Microsoft.Practices.Prism
{
    public abstract class Bootstrapper
    {
        protected DependencyObject Shell { get; set; }

        public void Run()
        {
            Run(true);
        }

        public abstract void Run(bool runWithDefaultConfiguration);

        protected abstract DependencyObject CreateShell();

        protected abstract void ConfigureServiceLocator();

        protected virtual void InitializeShell()
        {
        }

        protected virtual void InitializeModules()
        {
        }
    }
}

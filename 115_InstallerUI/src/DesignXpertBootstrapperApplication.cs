using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using System.Windows.Threading;
using InstallerUI.NewView;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

[assembly: BootstrapperApplication(typeof(InstallerUI.DesignXpertBootstrapperApplication))]

namespace InstallerUI
{
    /// <summary>
    /// The DesignXpert bundle's bootstrapper application, which Burn creates (BootstrapperCore.config
    /// names this assembly) and runs on its UI thread: it composes the wizard (MEF) with itself,
    /// the engine and the UI service, starts the detect, runs the window until it closes and
    /// hands the exit code back to the engine.
    /// </summary>
    public class DesignXpertBootstrapperApplication : BootstrapperApplication
    {
        protected override void Run()
        {
            var ui = new UIInteractionService(Dispatcher.CurrentDispatcher);
            using (var container = Compose(ui, typeof(DesignXpertWizardViewModel), typeof(DesignXpertWizard)))
            {
                ui.Window = container.GetExportedValue<Window>("DesignXpertWizard");
                Engine.Detect();
                Dispatcher.Run();
            }
            Engine.Quit((int)ui.ExitCode);
        }

        /// <summary>
        /// A container holding the given wizard parts and what they import: this application, its
        /// engine and the UI service.
        /// </summary>
        public CompositionContainer Compose(IUIInteractionService ui, params Type[] parts)
        {
            var container = new CompositionContainer(new TypeCatalog(parts));
            container.ComposeExportedValue<BootstrapperApplication>(this);
            container.ComposeExportedValue(Engine);
            container.ComposeExportedValue(ui);
            return container;
        }
    }
}

using System;
using System.Windows;
using NDUIApp.WPF.Views;

namespace NDUIApp.WPF
{
    /// <summary>
    /// The discovery UI program: opens the main window (PocView, which makes its view model) on the
    /// discovery file named on the command line, if any.
    /// </summary>
    public static class App
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Application application = new Application();
            PocView view = new PocView();
            if (args.Length > 0)
                view.SetInitFileName(args[0]);
            return application.Run(view);
        }
    }
}

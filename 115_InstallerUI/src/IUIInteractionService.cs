/*
 * Operations view models use to reach the host window: message boxes, UI-thread dispatch, exit
 * codes, minimizing, closing and bundle data.
 */
using System;
using BootstrapperApplicationData;

namespace InstallerUI
{
    public interface IUIInteractionService
    {
        void ShowMessageBox(string message);
        void CloseUIAndExit();
        void RunOnUIThread(Action body);
        IntPtr GetMainWindowHandle();
        Bundle GetBundleData();
        void SetExitCode(ErrorCodes errorCode);
        void MinimizeWindow();
        void CanShowUi();
    }
}

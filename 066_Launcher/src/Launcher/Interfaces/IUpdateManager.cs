/*
 * Declares applying an update or restoring a backup, each returning a bool, plus events for
 * status, progress and abort-button visibility.
 */
using System;
using Launcher.Utils;
using UpdaterServiceSetting;

namespace Launcher.Interfaces
{
    public interface IUpdateManager
    {
        bool UpdateProcess(UpdateInfo updateInfo);
        bool RestoreFromLatestBackup();

        event EventHandler<UpdateStatusArgs> UpdateStateEvent;

        event Action<int, int> UpdateProgressBarEvent;

        event Action<bool> DisplayAbortBtn;
    }
}

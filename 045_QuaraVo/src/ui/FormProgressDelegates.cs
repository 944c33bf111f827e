/*
 * Delegate signatures for telling a progress form to show a cancel message, a failure caption and
 * message, or a progress update.
 */
using RenveRix.common;

namespace QuaraVo.ui
{
    internal delegate void FormProgressShowCancelMessageDelegate();
    internal delegate void FormProgressShowFailedMessageDelegate(string caption, string message);
    /// <summary>
    /// State defaults to InProgress when omitted.
    /// </summary>
    internal delegate void FormProgressUpdateProgressDelegate(string message, RenveRix.common.SyncProgressState state = RenveRix.common.SyncProgressState.InProgress);
}

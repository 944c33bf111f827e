/*
 * Runs the main window of a discovery run. It loads configuration from the project database,
 * switches among settings, results, log and reports panels, and starts, pauses, resumes and stops
 * the engine through EADEngine.CurrentEngine. CurrDiscoveryStatus and the pause, resume, import
 * and closing flags decide which Run, Pause and Stop controls are enabled after each step. Elapsed
 * time is a stopwatch plus time carried over from a paused session, saved in project attributes so
 * a reopened project can resume. While running, a one-second timer copies the external text log
 * into the log box, and closing walks through save, cancel and import prompts that differ between
 * RunUnderDX and standalone mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using EADAPI;
using Infragistics.Excel;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using NDDB;
using DaldeTix;
using Newtonsoft.Json;
using Timer = System.Timers.Timer;
using File = System.IO.File;
using Application = System.Windows.Forms.Application;

namespace EADGUI
{
    public class Main : Form
    {
        /// <summary>
        /// One usage event, serialized by WriteStatistics as a single JSON line; Date is stamped
        /// with the local time, as a string, when the object is built.
        /// </summary>
        public class StatisticsData
        {
            public StatisticsData()
            {
                Date = DateTime.Now.ToString();
            }

            public string Date { get; set; }
            public string EventName { get; set; }
            public string Desc { get; set; }
        }

        /// <summary>
        /// States shown in the status label. eUpdating is only ever displayed:
        /// SetDiscoveryLabelStatus never stores it in CurrDiscoveryStatus.
        /// </summary>
        enum EDiscoveryStatus
        {
            eConfigurationIncomplete,
            eReadyToDiscover,
            eDiscovering,
            eDiscoveryCompleted,
            eDiscoveryAborted,
            eDiscoveryEncounteredError,
            eUpdating,
            eDiscoveryPaused,
            eDiscoveryTerminated
        }

        /// <summary>
        /// Numeric status codes handed to the engine through SetStatusID; this class sends only
        /// AD_STAT_STOPPED and AD_STAT_IMPORT.
        /// </summary>
        enum ADStatus
        {
            AD_STAT_CANCELED = -1,
            AD_STAT_ABORTED = -2,
            AD_STAT_EMPTY = -3,
            AD_STAT_DB_FULL = -4,
            AD_STAT_ABORTED_DB_FULL = -5,
            AD_STAT_ALL_EXCLUDED = -6,
            AD_STAT_ABORTED_ALL_EXCLUDED = -7,
            AD_STAT_UNKNOWN = -8,
            AD_STAT_IMPORT = -9,
            AD_STAT_STOPPED = 1,
            AD_STAT_OK = 2
        };

        /// <summary>
        /// Names of the two engine config params read by GetRegistryLogValues; the _VAL constants
        /// below hold default values, not names.
        /// </summary>
        private const string MAX_BUFFER_LOG_SIZE = "BufferLogSize";
        private const string BUFFER_LOG_THRESHOLD = "BufferLogThreshold";
        /// <summary>
        /// Default for the log buffer size when the config param is absent; it sizes both the
        /// largest backlog read in one go and the longest text kept in the log box.
        /// </summary>
        private const int MAX_BUFFER_LOG_SIZE_VAL = 50000;
        private const int BUFFER_LOG_THRESHOLD_VAL = 20;

        /// <summary>
        /// Project attribute keys and values written through SetNDAttrVal. Main_Shown reads the
        /// completion status back: PAUSED restores a resumable paused run, STARTED means the run
        /// ended without recording a stop, and any other value leaves the window in its normal
        /// state.
        /// </summary>
        private const string ATTR_COMPLETION_STATUS = ".CompletionStatus";
        private const string COMPLETION_STATUS_STARTED = "STARTED";
        private const string COMPLETION_STATUS_STOPPED = "STOPPED";
        private const string COMPLETION_STATUS_PAUSED = "PAUSED";
        private const string ATTR_DISCOVERY_TIME = ".DiscoveryTime";
        private const string ATTR_IS_CISCO_BRAND_PROTECTION_PROJECT = ".IsCiscoBrandProtectionProject";

        private const string FILTER_XML_FILES = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
        private const string FILTER_NDR_FILES = "NDR files (*.ndr)|*.ndr|All files (*.*)|*.*";
        private const string FILTER_EXCEL_FILES = "Excel file (*.xls)|*.xls|All files (*.*)|*.*";

        /// <summary>
        /// Byte and character limit for log handling; see ReadLogChunk and
        /// ExternalLogReadGuiUpdate.
        /// </summary>
        private int _bufferLogSize;
        /// <summary>
        /// Number of trailing bytes read when the log backlog is too large, and number of leading
        /// characters cut when the box grows too long.
        /// </summary>
        private int _bufferLogThreshold;

        /// <summary>
        /// True from a Pause click until Run resumes or StopDiscovery clears it.
        /// </summary>
        private volatile bool _isPaused;
        /// <summary>
        /// Set when a reopened project was left paused or started, so the next Run passes resume
        /// mode to StartDiscovery; btnRun_Clicked clears it after one use.
        /// </summary>
        private bool _readyToResume;
        /// <summary>
        /// Read from the engine in Main_Shown; while set, Run and configuration editing stay
        /// disabled and closing saves the import column and reports the import status.
        /// </summary>
        private bool _importMode;
        /// <summary>
        /// True while the form or project is closing, so StopDiscovery and OnQuitEADEvent leave a
        /// paused run's state untouched.
        /// </summary>
        private bool _closing;

        private ResultsTab _resultsControl;
        private NDReportsTab _reportsControl;

        public NDConfiguration Configuration { get; private set; }

        public DataSet CliData => Configuration.CliData;

        /// <summary>
        /// Last stored discovery status; all button enabling decisions read it.
        /// </summary>
        private EDiscoveryStatus CurrDiscoveryStatus;

        public const string COLLECTION_ENGINE_TITLE = "Solbetia Collection Engine";
        public const string DISCOVERY_TITLE = "Solbetia Discovery";

        public SettingsTabControl SettingsControl;
        /// <summary>
        /// Set when the engine reports a quit, or when a stop is requested while the engine is not
        /// running; OnClosing uses it to decide whether to offer an import.
        /// </summary>
        public bool CaughtQuitEvent;
        /// <summary>
        /// Set when any run starts and never cleared in this class; it steers OnClosing away from
        /// the unsaved-settings prompt.
        /// </summary>
        private bool _discoveryWasRunning;
        /// <summary>
        /// Suppresses F1 help while a file dialog opened by this form is showing.
        /// </summary>
        private bool _skipShowHelp;

        /// <summary>
        /// Log file stream shared by the log reader methods; null whenever no log is being
        /// followed.
        /// </summary>
        private static FileStream _fs;

        /// <summary>
        /// One-shot timer that drives ReadLogChunk while the engine runs; null when no reader is
        /// active.
        /// </summary>
        private Timer _timerTextLog;

        #region Initialization

        /// <summary>
        /// True both during an in-session pause and for a reopened project waiting to be resumed.
        /// </summary>
        public bool IsInPauseMode
            => _isPaused || _readyToResume;

        /// <summary>
        /// Order matters: the engine quit event is hooked first, then the project database is
        /// opened, parameters are loaded only if it opened, favorites overrides are applied on top,
        /// and CustomizeForm builds the tab controls last, after Configuration exists.
        /// </summary>
        public Main(string favoritesPath = null)
        {
            InitializeComponent();

            EADEngine ead = EADEngine.CurrentEngine;

            ead.EADQuitEvent +=
                OnQuitEADEvent;

            DBAccess dbAccess = DBAccess.Create(ead.GetNDRPath(), EADEngine.GetNdrPassword());

            Configuration = new NDConfiguration();

            if (dbAccess.IsDbOpen)
            {
                Configuration.LoadParams();

                if (!String.IsNullOrEmpty(favoritesPath))
                {
                    Configuration.LoadOverideParamsFromRuntime(favoritesPath);
                }

            }

            GetRegistryLogValues();

            CustomizeForm();
        }

        /// <summary>
        /// Reloads the settings panel from Configuration after it was replaced from a file,
        /// defaults or a newly opened project.
        /// </summary>
        private void RefreshTabs()
        {
            SettingsControl.LoadConfiguration();
            CaughtQuitEvent = false;
        }

        #region Tab Button & Menu

        /// <summary>
        /// Keeps each View menu item and its toolbar button in step. Every item except the sender
        /// gets checked only if its partner is the sender. Example: sender mnuLog leaves mnuLog
        /// alone, unchecks the other menu items and the other buttons, and sets
        /// logToolStripButton.Checked true. That raises its CheckedChanged, which shows the log
        /// panel and calls back here; the chain stops because re-setting Checked to its current
        /// value raises no event.
        /// </summary>
        private void ResetTabMenuAndButtons(object sender)
        {
            if (!mnuSettings.Equals(sender))
            {
                mnuSettings.Checked = settingsToolStripButton.Equals(sender);
            }

            if (!mnuResults.Equals(sender))
            {
                mnuResults.Checked = resultsToolStripButton.Equals(sender);
            }

            if (!mnuLog.Equals(sender))
            {
                mnuLog.Checked = logToolStripButton.Equals(sender);
            }

            if (!mnuReports.Equals(sender))
            {
                mnuReports.Checked = reportsToolStripButton.Equals(sender);
            }

            if (!settingsToolStripButton.Equals(sender))
            {
                settingsToolStripButton.Checked = mnuSettings.Equals(sender);
            }

            if (!resultsToolStripButton.Equals(sender))
            {
                resultsToolStripButton.Checked = mnuResults.Equals(sender);
            }

            if (!logToolStripButton.Equals(sender))
            {
                logToolStripButton.Checked = mnuLog.Equals(sender);
            }

            if (!reportsToolStripButton.Equals(sender))
            {
                reportsToolStripButton.Checked = mnuReports.Equals(sender);
            }

        }

        /// <summary>
        /// Reacts only when an item becomes checked; the unchecks made by ResetTabMenuAndButtons
        /// come back here and are ignored.
        /// </summary>
        private void mnuTab_CheckStateChanged(object sender, EventArgs e)
        {
            var menu = sender as ToolStripMenuItem;

            if ((menu != null) && menu.Checked)
            {
                ResetTabMenuAndButtons(sender);
            }
        }

        /// <summary>
        /// Clicking only checks the item; the panel switch follows through mnuTab_CheckStateChanged
        /// and the matching button's CheckedChanged.
        /// </summary>
        private void mnuTab_Clicked(object sender, EventArgs e)
        {
            var menu = sender as ToolStripMenuItem;

            if (menu != null)
            {
                menu.Checked = true;
            }
        }

        /// <summary>
        /// The tab buttons do not check on click, so each click handler checks its button; clicking
        /// the already checked button changes nothing.
        /// </summary>
        private void btnTabLog_Clicked(object sender, EventArgs e)
        {
            var button = sender as ToolStripButton;

            if (button != null)
            {
                button.Checked = true;
            }
        }

        private void btnTabSetting_Clicked(object sender, EventArgs e)
        {
            var button = sender as ToolStripButton;

            if (button != null)
            {
                button.Checked = true;
            }
        }

        private void btnTabResult_Clicked(object sender, EventArgs e)
        {
            var button = sender as ToolStripButton;

            if (button != null)
            {
                button.Checked = true;
            }
        }

        private void btnTabReports_Clicked(object sender, EventArgs e)
        {
            var button = sender as ToolStripButton;

            if (button != null)
            {
                button.Checked = true;
            }
        }

        /// <summary>
        /// Returning to settings after a completed or aborted run resets the label and buttons to
        /// ready, except in import mode, where the results stay marked completed.
        /// </summary>
        private void settingsToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            if (settingsToolStripButton.Checked)
            {
                ResetTabMenuAndButtons(settingsToolStripButton);
                _resultsControl.Hide();
                _reportsControl.Hide();
                logTextBox.Hide();
                SettingsControl.Show();

                if (!_importMode &&
                    ((CurrDiscoveryStatus == EDiscoveryStatus.eDiscoveryCompleted) ||
                     (CurrDiscoveryStatus == EDiscoveryStatus.eDiscoveryAborted)))
                {
                    SetDiscoveryLabelStatus(EDiscoveryStatus.eReadyToDiscover);
                    UpdateDiscoveryButtons();
                }
            }
        }

        /// <summary>
        /// This runs on both check and uncheck, so leaving the results tab also disables refresh
        /// and export.
        /// </summary>
        private void resultsToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            if (resultsToolStripButton.Checked)
            {
                ResetTabMenuAndButtons(resultsToolStripButton);
                SettingsControl.Hide();
                _reportsControl.Hide();
                logTextBox.Hide();
                _resultsControl.Show();
                _resultsControl.OnTabOpen();
            }

            refreshToolStripButton.Enabled = resultsToolStripButton.Checked;
            refreshToolStripMenuItem.Enabled = resultsToolStripButton.Checked;

            EnableExportResultMenuItem(resultsToolStripButton.Checked);
        }

        /// <summary>
        /// Clear and auto scroll follow the log tab, enabled only while it is checked.
        /// </summary>
        private void logToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            if (logToolStripButton.Checked)
            {
                ResetTabMenuAndButtons(logToolStripButton);
                _resultsControl.Hide();
                SettingsControl.Hide();
                _reportsControl.Hide();
                logTextBox.Show();
            }

            clearToolStripButton.Enabled = logToolStripButton.Checked;
            clearToolStripMenuItem.Enabled = logToolStripButton.Checked;
            autoScrollToolStripMenuItem.Enabled = logToolStripButton.Checked;
        }

        /// <summary>
        /// Only the checked case is handled; unchecking the reports tab changes no commands here.
        /// </summary>
        private void reportsToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            if (reportsToolStripButton.Checked)
            {
                ResetTabMenuAndButtons(reportsToolStripButton);
                _resultsControl.Hide();
                SettingsControl.Hide();
                logTextBox.Hide();
                _reportsControl.Show();

                clearToolStripButton.Enabled = false;
                clearToolStripMenuItem.Enabled = false;
                autoScrollToolStripMenuItem.Enabled = false;
            }
        }

        #endregion Tab Button & Menu

        #endregion Initialization

        #region Discover-Buttons

        /// <summary>
        /// Starts a fresh run or resumes a stored one. Configuration is saved first so the engine
        /// reads current values. A configuration problem lets the user cancel; otherwise the UI
        /// switches to results in discovering mode, results are cleared, the log box is reset and
        /// the stopwatch restarts. Then StartEAD runs. On success, a fresh run stores its
        /// configuration string and begins following the log, and the results tab starts polling.
        /// </summary>
        private void StartDiscovery(bool bResumeMode)
        {
            _discoveryWasRunning = true;

            SaveConfiguration();

            EADEngine ead = EADEngine.CurrentEngine;

            string sErrorMessage = "";
            ead.IsPullConfigFilePossible(ref sErrorMessage);

            if (!String.IsNullOrEmpty(sErrorMessage))
            {
                // The engine's error text gets a question appended, so Yes means going back to fix
                // the configuration.
                sErrorMessage +=
                    string.Format(Resources.IDS_WISH_TO_FIX_CONFIGURATION);

                // Yes abandons the start; No carries on with the run despite the reported problem.
                if (DialogResult.Yes ==
                    MessageBox.Show(
                        sErrorMessage,
                        string.Format(Resources.IDS_AD_CAPTION),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question))
                        return;
            }

            CaughtQuitEvent = false;
            resultsToolStripButton.Checked = true;
            SetDiscoveryLabelStatus(EDiscoveryStatus.eDiscovering);
            UpdateDiscoveryButtons();

            EnableExportResultMenuItem(false);
            EnableConfigurationOptions(false);
            EnableNonDXMenus(false);

            _resultsControl.Clear();
            _reportsControl.Init();
            ChangeReportsEnableStatus(false);
            // The log box is replaced, not appended, so each run starts with a clean log view.
            logTextBox.Text = DateTime.Now + string.Format(Resources.IDS_DISCOVERY_STARTED);

            RunProgress.Style = ProgressBarStyle.Marquee;
            Refresh();
            timerGuiUpdate.Start();
            // Restart zeroes the stopwatch; time from an earlier paused session is kept in
            // _prevAccumTime and added whenever elapsed time is shown or saved.
            _discoveryStopWatch.Restart();

            if (ead.StartEAD(bResumeMode))
            {
                if (!bResumeMode)
                {
                    string configStr = Configuration.SaveToString();

                    // The configuration is stored in the engine only when shorter than 60000
                    // characters; for example 59999 is stored and 60000 is skipped.
                    if (configStr.Length < 60000)
                    {
                        ead.SetNDRuntimeConfig(configStr);
                    }
                }

                // StartLogReader returns false only when the log is disabled; the timer itself is
                // created only if the file actually opened.
                if (StartLogReader())
                {
                    CreateLogReaderTimer();
                }

                _resultsControl.StartPolling();
            }
        }

        /// <summary>
        /// Reports controls are toggled only when the reports tab loaded; otherwise they keep their
        /// designer state, disabled.
        /// </summary>
        private void ChangeReportsEnableStatus(bool status)
        {
            if (NDReportsTab.IsLoaded)
            {
                reportsToolStripButton.Enabled = status;
                mnuReports.Enabled = status;
            }
        }

        /// <summary>
        /// Ends a run and returns the UI to idle. The guard `!_closing || !_isPaused` is false only
        /// when the window closes during a pause; then the pause flags and the PAUSED completion
        /// status stay as they are, so the project reopens as resumable. If the engine is not
        /// running, the stop is recorded directly instead of waiting for a quit event.
        /// </summary>
        private void StopDiscovery()
        {
            if (!_closing || !_isPaused)
            {
                _isPaused = false;
                _readyToResume = false;
            }

            EADEngine ead = EADEngine.CurrentEngine;

            if (ead.IsADRunning())
            {
                ead.StopEAD();
            }
            else
            {
                CaughtQuitEvent = true;
                ead.SetStatusID((int)ADStatus.AD_STAT_STOPPED);
            }

            if (!_closing || !_isPaused)
            {
                ead.SetNDAttrVal(ATTR_COMPLETION_STATUS, COMPLETION_STATUS_STOPPED);
                // Whole seconds are stored, fraction dropped; for example a stopwatch at 90.7 s
                // plus 30 s carried gives 120.
                ead.SetNDRunElapsedTime((uint)(_discoveryStopWatch.Elapsed + _prevAccumTime).TotalSeconds, false);
            }

            CloseLogReader();
            _discoveryStopWatch.Stop();
            StopTimerGuiUpdate();
            _resultsControl.StopPolling();
            _resultsControl.HideImportColumn(false);
            SetDiscoveryLabelStatus(EDiscoveryStatus.eDiscoveryAborted);
            UpdateDiscoveryButtons();
            statusStrip.Items["lblMessage"].Text = "";
            RunProgress.Style = ProgressBarStyle.Blocks;
            elapsedTimeStatusLabel.Text = string.Format(Resources.IDS_ELAPSED_TIME_DEFAULT);
            EnableConfigurationOptions(true);
            EnableNonDXMenus(true);
            EnableExportResultMenuItem(true);
            ChangeReportsEnableStatus(true);
        }

        /// <summary>
        /// Handles the engine's end-of-run event. Statistics are always written; when closing
        /// during a pause nothing else is touched. Otherwise an abort shows an error, a natural
        /// finish marks completion, and a user stop keeps the label StopDiscovery set. Controls are
        /// re-enabled, and under RunUnderDX with ImportAfterRunAuto set to "1" a natural finish
        /// closes the window at once.
        /// </summary>
        private void OnQuitEADEvent(object sender, EADQuitEventArgs args)
        {
            StopTimerGuiUpdate();
            _discoveryStopWatch.Stop();

            CaughtQuitEvent = true;

            WriteStatistics("DiscoveryFinished", args.Stop ? "Stopped by user" : "Completed");

            if (_closing && _isPaused)
                return;

            RunProgress.Style = ProgressBarStyle.Blocks;
            logTextBox.AppendText(DateTime.Now + " - " + args.LogMsg + "\n");

            if (args.Abort)
            {
                SetDiscoveryLabelStatus(EDiscoveryStatus.eDiscoveryEncounteredError);

                MessageBox.Show(
                    args.Message,
                    string.Format(Resources.IDS_AD_CAPTION),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                if (!args.Stop)
                {
                    SetDiscoveryLabelStatus(EDiscoveryStatus.eDiscoveryCompleted);
                }
            }

            UpdateDiscoveryButtons();

            _resultsControl.UpdateResults();

            EnableNonDXMenus(true);
            EnableConfigurationOptions(true);
            EnableExportResultMenuItem(true);
            ChangeReportsEnableStatus(true);

            // Auto import applies only to a natural finish under RunUnderDX, when the import param
            // is exactly "1".
            bool importAfterRun = false;

            if (!args.Abort &&
                !args.Stop &&
                EADEngine.RunUnderDX)
            {
                importAfterRun = ("1" == Configuration.GetImportParam("ImportAfterRunAuto"));
            }

            if (importAfterRun)
            {
                Close();
                return;
            }

            if (_resultsControl != null)
            {
                _resultsControl.StopPolling();
                _resultsControl.HideImportColumn(false);
            }

            // Only a natural finish shows the engine's message as information; aborts already
            // showed an error and stops show nothing.
            if (!args.Abort && !args.Stop)
            {
                MessageBox.Show(
                    this, args.Message, string.Format(Resources.IDS_AD_CAPTION),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Appends one JSON object per line to Statistics.txt in the log folder under roaming
        /// application data. Any failure, including a missing folder, is swallowed so statistics
        /// never interrupt the UI; this method does not create the folder, while StartLogReader
        /// creates the same one.
        /// </summary>
        private void WriteStatistics(string eventName, string desc = "")
        {
            var statObject = new StatisticsData
            {
                EventName = eventName,
                Desc = desc
            };

            try
            {
                string folder =
                    Environment.GetFolderPath(
                        Environment.SpecialFolder.ApplicationData);

                string statisticsFilePath =
                    folder +
                    "\\Solbetia\\ND\\log\\" +
                    "Statistics.txt";

                var serializedObject = JsonConvert.SerializeObject(statObject);
                File.AppendAllText(statisticsFilePath, serializedObject + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        private void EnableStopButton(bool bEnable)
        {
            btnStop.Enabled = bEnable;
            mnuStop.Enabled = bEnable;
        }

        private void EnablePauseButton(bool bEnable)
        {
            btnPause.Enabled = bEnable;
            mnuPause.Enabled = bEnable;
        }

        public void EnableRunButton(bool bEnable)
        {
            btnRun.Enabled = bEnable;
            mnuRun.Enabled = bEnable;
        }

        /// <summary>
        /// Derives the three run buttons from stored state: Run needs no import mode, no active
        /// discovery and an open file; Pause needs an active discovery; Stop allows discovering,
        /// paused or terminated. Example: a reopened project left STARTED becomes terminated, so
        /// Run and Stop are enabled and Pause is not.
        /// </summary>
        private void UpdateDiscoveryButtons()
        {
            if (CurrDiscoveryStatus == EDiscoveryStatus.eUpdating)
                return;

            EnableRunButton(!_importMode &&
                            (CurrDiscoveryStatus != EDiscoveryStatus.eDiscovering) &&
                            EADEngine.CurrentEngine.IsFileOpen);

            EnablePauseButton(CurrDiscoveryStatus == EDiscoveryStatus.eDiscovering);

            EnableStopButton(
                CurrDiscoveryStatus == EDiscoveryStatus.eDiscovering ||
                CurrDiscoveryStatus == EDiscoveryStatus.eDiscoveryPaused ||
                CurrDiscoveryStatus == EDiscoveryStatus.eDiscoveryTerminated);
        }

        /// <summary>
        /// Two paths. If the engine is still running this is an in-session resume: the engine is
        /// unpaused and the stopwatch continues without reset. Otherwise a new engine run starts,
        /// in resume mode when a reopened paused or terminated project set _readyToResume. Either
        /// way the import column is hidden during the run and the resume flag is used up.
        /// </summary>
        private void btnRun_Clicked(object sender, EventArgs e)
        {
            EADEngine ead = EADEngine.CurrentEngine;

            EADEngine.InitHandler();
            WriteStatistics("DiscoveryStarted", _readyToResume ? "Resume mode" : "");

            if (ead.IsADRunning())
            {
                _isPaused = false;
                ead.PauseEAD(false);
                ead.SetNDAttrVal(ATTR_COMPLETION_STATUS, COMPLETION_STATUS_STARTED);
                SetDiscoveryLabelStatus(EDiscoveryStatus.eDiscovering);
                UpdateDiscoveryButtons();
                EnableNonDXMenus(false);
                RunProgress.Style = ProgressBarStyle.Marquee;
                _discoveryStopWatch.Start();
                timerGuiUpdate.Start();
                _resultsControl.StartPolling();
            }
            else
            {
                // The local CollectNetAuthentication param, empty if unset, is copied into a
                // project attribute before the run starts.
                ead.SetNDAttrVal(
                    ATTR_IS_CISCO_BRAND_PROTECTION_PROJECT,
                    Configuration.GetLocalParam("CollectNetAuthentication", ""));

                // Pending import column edits are saved before StartDiscovery clears the results
                // grid.
                _resultsControl.SaveImportColumnToDb();

                StartDiscovery(_readyToResume);
            }

            _resultsControl.HideImportColumn(true);
            _readyToResume = false;
        }

        /// <summary>
        /// The default answer is No. StopDiscovery saves elapsed time before the carried time is
        /// zeroed, so the next run counts from zero.
        /// </summary>
        private void btnStop_Clicked(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                _readyToResume
                    ? string.Format(Resources.IDS_WISH_TO_STOP_PAUSED_EAD)
                    : string.Format(Resources.IDS_WISH_TO_STOP_RUNNING_EAD),
                string.Format(Resources.IDS_AD_CAPTION),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                StopDiscovery();
                _prevAccumTime = TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Pause happens only once, guarded by _isPaused. The stopwatch is stopped before elapsed
        /// time is written, so the saved seconds include the whole session plus carried time.
        /// </summary>
        private void btnPause_Clicked(object sender, EventArgs e)
        {
            if (!_isPaused)
            {
                _isPaused = true;

                EADEngine ead = EADEngine.CurrentEngine;
                ead.PauseEAD(true);
                ead.SetNDAttrVal(ATTR_COMPLETION_STATUS, COMPLETION_STATUS_PAUSED);
                SetDiscoveryLabelStatus(EDiscoveryStatus.eDiscoveryPaused);
                UpdateDiscoveryButtons();
                EnableNonDXMenus(true);
                RunProgress.Style = ProgressBarStyle.Blocks;
                _discoveryStopWatch.Stop();
                StopTimerGuiUpdate();
                _resultsControl.StopPolling();
                ead.SetNDRunElapsedTime((uint)(_discoveryStopWatch.Elapsed + _prevAccumTime).TotalSeconds, true);
                WriteStatistics("DiscoveryPaused");
            }
        }

        /// <summary>
        /// When the configuration was modified, the engine config is reset and the database
        /// reopened before SaveToDB writes current values; CLI tables are kept because clearCLI is
        /// false.
        /// </summary>
        private void SaveConfiguration()
        {
            if (Configuration.IsModified)
            {
                LoadDefaultSettingsToDB(false);
            }

            Configuration.SaveToDB();
        }

        #endregion Discover-Buttons

        /// <summary>
        /// Save settings stays enabled while a file is open even when editing is locked, so
        /// settings can still be exported during a run.
        /// </summary>
        private void EnableConfigurationOptions(bool enable)
        {
            btnLoadSettings.Enabled = enable;
            toolStripLoadSettings.Enabled = enable;

            btnSaveSettings.Enabled = enable || EADEngine.CurrentEngine.IsFileOpen;
            toolStripSaveSettings.Enabled = enable || EADEngine.CurrentEngine.IsFileOpen;

            EnableLoadingDefaultSettings(enable);
            SettingsControl.EnableChangeConfiguration(enable);
        }

        public void EnableLoadingDefaultSettings(bool enable)
        {
            toolStripLoadDefaultSettings.Enabled = enable;
        }

        #region Configuration-Buttons

        /// <summary>
        /// The file is tried in the current format, then the old one; the error is shown only if
        /// both fail. The finally block restores F1 help on every path, including cancel.
        /// </summary>
        private void btnLoadSettings_Clicked(object sender, EventArgs e)
        {
            _skipShowHelp = true;

            var dlg = new OpenFileDialog();

            try
            {
                dlg.Filter = FILTER_XML_FILES;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                if ((!Configuration.LoadConfiguration(dlg.FileName)) &&
                    (!Configuration.LoadFromOldFileFormat(dlg.FileName)))
                {
                    MessageBox.Show(
                        "An error occurred when loading the Configuration file",
                        "Configuration File Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    return;
                }

                RefreshTabs();
            }
            finally
            {
                dlg.Dispose();
                _skipShowHelp = false;
            }
        }

        /// <summary>
        /// The suggested name is the project database file name without extension, so saved
        /// settings sit next to their project by default.
        /// </summary>
        private void btnSaveSettings_Clicked(object sender, EventArgs e)
        {
            _skipShowHelp = true;

            try
            {
                using (var dlg = new SaveFileDialog())
                {
                    dlg.DefaultExt = "XML";
                    dlg.Filter = "XML file (*.xml)|*.xml";
                    dlg.FileName = Path.GetFileNameWithoutExtension(DBAccess.NdrFileName);

                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    Configuration.SaveToFile(dlg.FileName);
                }
            }
            finally
            {
                _skipShowHelp = false;
            }
        }

        /// <summary>
        /// Defaults need confirmation, with No as default. CLI tables are cleared, the engine
        /// config is reset, parameters are reloaded from the database and the settings panel is
        /// refreshed, under a wait cursor.
        /// </summary>
        private void loadDefaultSettingsToolStripMenuItem_Clicked(object sender, EventArgs e)
        {
            if (DialogResult.Yes ==
                MessageBox.Show(
                    string.Format(Resources.IDS_WISH_TO_RESET_TO_DEFAULT),
                    string.Format(Resources.IDS_AD_CAPTION),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2))
            {
                Cursor cursor = Cursor;
                Cursor = Cursors.WaitCursor;
                LoadDefaultSettingsToDB(true);
                Configuration.LoadParams();
                RefreshTabs();
                Cursor = cursor;
            }
        }

        /// <summary>
        /// Resets the engine's configuration, optionally clearing CLI tables first, and reopens the
        /// current project database. The defaults menu stays disabled until
        /// EnableConfigurationOptions(true) turns it back on.
        /// </summary>
        public void LoadDefaultSettingsToDB(bool clearCLI)
        {
            if (clearCLI)
            {
                CliDB.ClearCliConfigTables();
            }

            EADEngine.CurrentEngine.ResetADConfig();
            EnableLoadingDefaultSettings(false);
            DBAccess.Create(DBAccess.NdrFileName, EADEngine.GetNdrPassword());
        }

        #endregion Configuration buttons

        private void refreshToolStripButton_Clicked(object sender, EventArgs e)
        {
            _resultsControl.UpdateResults();
        }

        /// <summary>
        /// Checking moves the caret to the last character and scrolls there; Math.Max keeps the
        /// position at 0 for an empty box. Unchecking moves focus to the panel so the caret stops
        /// following new text.
        /// </summary>
        private void autoScrollToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            if (autoScrollToolStripMenuItem.Checked)
            {
                logTextBox.Focus();
                logTextBox.SelectionStart = Math.Max(0, logTextBox.TextLength - 1);
                logTextBox.ScrollToCaret();

            }
            else
            {
                mainPanel.Focus();
            }
        }

        /// <summary>
        /// The menu item shares this handler, so the check keeps either source from clearing
        /// anything unless the log tab is shown.
        /// </summary>
        private void clearToolStripButton_Clicked(object sender, EventArgs e)
        {
            // clear logging only
            if (logToolStripButton.Checked)
            {
                logTextBox.Clear();
            }
        }

        /// <summary>
        /// Only errors from the grid export raise the failure message; a cancelled dialog returns
        /// at once, and the finally block still disposes it and restores help.
        /// </summary>
        private void exportDiscoveryResultsToolStripMenuItem_Clicked(object sender, EventArgs e)
        {
            _skipShowHelp = true;

            var dlg = new SaveFileDialog();

            try
            {
                dlg.DefaultExt = "xls";
                dlg.Filter = FILTER_EXCEL_FILES;
                dlg.AddExtension = true;
                dlg.RestoreDirectory = true;
                dlg.Title = "Discovery Results Export File Name";

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;

                try
                {
                    _resultsControl.ExportResultsGrid(dlg.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show(
                       string.Format(Resources.IDS_FAILED_TO_EXPORT_RESULTS),
                       string.Format(Resources.IDS_AD_CAPTION),
                       MessageBoxButtons.OK,
                       MessageBoxIcon.Error);
                }

                Cursor = Cursors.Default;
            }

            finally
            {
                dlg.Dispose();
                _skipShowHelp = false;
            }
        }

        /// <summary>
        /// All four conditions must hold: the caller allows it, the results hold at least one
        /// device, no discovery is running, and RunUnderDX is set. No other code enables this item,
        /// so in standalone mode it stays disabled.
        /// </summary>
        private void EnableExportResultMenuItem(bool calcEnable)
        {
            exportResultsToolStripMenuItem.Enabled = (calcEnable && 
                (_resultsControl.GetDeviceCount() != 0) &&
                (CurrDiscoveryStatus != EDiscoveryStatus.eDiscovering) && 
                (EADEngine.RunUnderDX));
        }

        /// <summary>
        /// RunUnderDX opens the help topic through the help manager; standalone opens the PDF. Any
        /// exception is swallowed so a help failure can't break the menu.
        /// </summary>
        private void mnuHelp_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (EADEngine.RunUnderDX)
                {
                    DaldeTix.HelpManager.RunHelp("Solbetia Discovery Main Menu Help");
                }
                else
                {
                    OpenSaHelp();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Looks for the PDF beside the executable and opens it through the shell's file
        /// association; if absent, it names the expected file.
        /// </summary>
        private void OpenSaHelp()
        {
            string helpFile = 
                Path.Combine(
                    Path.GetDirectoryName(Application.ExecutablePath),
                    "Solbetia Collection Engine Help.pdf");

            if (File.Exists(helpFile))
            {
                Process.Start(helpFile);
            }
            else
            {
                MessageBox.Show(
                    string.Format(@"Could not find help file: '{0}'", "Solbetia Collection Engine Help.pdf"),
                    string.Format(Resources.IDS_AD_CAPTION),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        #region Open-Close-Project

        private void toolStripExit_Clicked(object sender, EventArgs e)
        {
            Close();
        }

        private void newProjectToolStripMenuItem_Clicked(object sender, EventArgs e)
        {
            OpenNewProjectSA(true);
        }

        private void openProjectToolStripMenuItem_Clicked(object sender, EventArgs e)
        {
            OpenNewProjectSA(false);
        }

        /// <summary>
        /// bNew picks a save dialog, to create a project, or an open dialog for an existing one. If
        /// the engine can't open the file it is closed again and nothing else changes. On success
        /// the database is bound to the new file, reports and parameters reload, controls are
        /// enabled, and Main_Shown repeats the startup restore of a paused or terminated run.
        /// </summary>
        private void OpenNewProjectSA(bool bNew)
        {
            string sErrorMessage = "";
            _skipShowHelp = true;

            try
            {
                using (var dlg = (bNew ? (FileDialog)new SaveFileDialog() : new OpenFileDialog()))
                {
                    dlg.Filter = FILTER_NDR_FILES;
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    if (!EADEngine.CurrentEngine.OpenEADFile(dlg.FileName, bNew, ref sErrorMessage))
                    {
                        MessageBox.Show(
                            string.Format(Resources.IDS_ERROR_OPEN_AD_FILE, Resources.IDS_AD_CAPTION),
                            string.Format(Resources.IDS_AD_CAPTION),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        EADEngine.CurrentEngine.CloseEADFile();
                        return;
                    }

                    DBAccess.Create(dlg.FileName, EADEngine.GetNdrPassword());
                    _reportsControl.Init();

                    Configuration.LoadParams();
                    RefreshTabs();

                    logTextBox.Text = "";
                    EnableRunButton(true);
                    EnableNonDXMenus(true);
                    EnableConfigurationOptions(true);
                    EnableExportResultMenuItem(true);
                    // Reused so a project opened from the menu gets the same import and resume
                    // handling as one opened at startup.
                    Main_Shown(this, EventArgs.Empty);
                    SetWindowText(dlg.FileName);
                }
            }
            finally
            {
                _skipShowHelp = false;
            }
        }

        /// <summary>
        /// RunUnderDX always shows the fixed discovery title; standalone shows the file name before
        /// the title, such as "site.ndr - " followed by COLLECTION_ENGINE_TITLE, or only the title
        /// with no file.
        /// </summary>
        private void SetWindowText(string filePath = "")
        {
            if (EADEngine.RunUnderDX)
            {
                Text = DISCOVERY_TITLE;
            }
            else
            {
                Text =
                    string.IsNullOrEmpty(filePath)
                        ? COLLECTION_ENGINE_TITLE
                        : (Path.GetFileName(filePath) + @" - " + COLLECTION_ENGINE_TITLE);
            }
        }

        private void closeProjectToolStripMenuItem_Clicked(object sender, EventArgs e)
        {
            CloseProject();
        }

        /// <summary>
        /// From the menu, _closing is false, so the closing prompts run through OnClosing(false)
        /// with _closing raised only for that call; false passed there keeps OnClosing from calling
        /// back into CloseProject. When OnClosing itself calls this, _closing is already true and
        /// the prompts are skipped. Then results, settings, log, parameters, database and engine
        /// file are released and the UI returns to its no-project state.
        /// </summary>
        private void CloseProject()
        {
            if (!_closing)
            {
                _closing = true;

                bool closed = OnClosing(false);
                _closing = false;

                if (!closed)
                {
                    return;
                }
            }

            _resultsControl.OnCloseProject();
            SettingsControl.ClearConfiguration();
            logTextBox.Text = "";
            // Passing the settings button checks mnuSettings; its CheckStateChanged then checks
            // the settings button, which shows the settings panel.
            ResetTabMenuAndButtons(settingsToolStripButton);
            Configuration.ClearParams();
            DBAccess.Instance.Dispose();
            EADEngine.CurrentEngine.CloseEADFile();
            SetDiscoveryLabelStatus(EDiscoveryStatus.eReadyToDiscover);
            EnableConfigurationOptions(false);
            EnableMainControls(false);
            UpdateDiscoveryButtons();
            EnableNonDXMenus(true);
            SetWindowText("");
        }

        #endregion Open-Close-Project

        /// <summary>
        /// Restores state when the window appears and after a project opens. Import mode goes
        /// straight to completed results. Otherwise the stored completion status decides: PAUSED
        /// restores carried time and shows paused, STARTED shows terminated, and anything else, or
        /// no attribute, returns with nothing changed. Both resumable cases set _readyToResume,
        /// lock configuration, start following the log and tell the user.
        /// </summary>
        private void Main_Shown(object sender, EventArgs e)
        {
            ShowNonDXMenus(!EADEngine.RunUnderDX);

            EADEngine ead = EADEngine.CurrentEngine;
            EnableMainControls(ead.IsFileOpen);
            ChangeReportsEnableStatus(true);

            _importMode = ead.GetImportMode();

            if (_importMode)
            {
                SetDiscoveryLabelStatus(EDiscoveryStatus.eDiscoveryCompleted);
                UpdateDiscoveryButtons();
                EnableExportResultMenuItem(true);
                EnableConfigurationOptions(false);
                resultsToolStripButton.Checked = true;
                return;
            }

            string strMessage = "";
            string strCompletionStatus = "";

            if (ead.GetNDAttrVal(ATTR_COMPLETION_STATUS, ref strCompletionStatus))
            {
                if (strCompletionStatus == COMPLETION_STATUS_PAUSED)
                {
                    string discoveryTime = "";
                    if (ead.GetNDAttrVal(ATTR_DISCOVERY_TIME, ref discoveryTime))
                    {
                        long ticks = 0;
                        // A value that fails to parse leaves ticks at 0, so no time is carried;
                        // "36000000000" ticks restores exactly one hour.
                        Int64.TryParse(discoveryTime, out ticks);
                        _prevAccumTime = TimeSpan.FromTicks(ticks);
                        SetTimeStatusLabel();
                    }

                    SetDiscoveryLabelStatus(EDiscoveryStatus.eDiscoveryPaused);
                    strMessage = string.Format(Resources.IDS_PAUSED_PROJECT);
                }
                else if (strCompletionStatus == COMPLETION_STATUS_STARTED)
                {
                    SetDiscoveryLabelStatus(EDiscoveryStatus.eDiscoveryTerminated);
                    strMessage = string.Format(Resources.IDS_TERMINATED_PROJECT);
                }
                else
                {
                    return;
                }

                _readyToResume = true;
                UpdateDiscoveryButtons();
                EnableNonDXMenus(true);
                EnableExportResultMenuItem(false);
                EnableConfigurationOptions(false);
                // The log file is opened positioned at its end, so the read that follows shows
                // only text written after this point.
                StartLogReader();
                ReadLogChunk();

                MessageBox.Show(
                    strMessage,
                    string.Format(Resources.IDS_AD_CAPTION),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// On success _closing stays true for the rest of shutdown, so late quit events leave a
        /// paused run's state alone; a refusal cancels the close and clears it.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            _closing = true;

            if (!OnClosing())
            {
                e.Cancel = true;
                _closing = false;
            }
        }

        /// <summary>
        /// Decides whether closing may proceed; false only when the user cancels. A paused running
        /// engine is stopped with its paused state and carried ticks kept. An active run needs
        /// confirmation and is cancelled. An idle open project with no run this session offers to
        /// save edits. Import mode saves the import column and reports import status. RunUnderDX
        /// may then ask about importing; standalone closes the project when the X button triggered
        /// this.
        /// </summary>
        private bool OnClosing(bool xButtonClicked = true)
        {
            EADEngine ead = EADEngine.CurrentEngine;

            if (ead.IsADRunning())
            {
                //in case we called StopEAD and it takes time to close the engine thread
                //i.e. shutdown pressed -> closing -> reset
                //Do not stop  and close project again
                if (_isPaused)
                {
                    StopDiscovery();
                    // Stored as a tick count string, e.g. one hour gives "36000000000", which
                    // Main_Shown parses back into _prevAccumTime.
                    ead.SetNDAttrVal(ATTR_DISCOVERY_TIME, (_discoveryStopWatch.Elapsed + _prevAccumTime).Ticks.ToString());
                    ead.SetPerformImport(false);

                    if (EADEngine.RunUnderDX)
                    {
                        return true;
                    }
                }
                else
                {
                    if (DialogResult.No ==
                        MessageBox.Show(
                            string.Format(Resources.IDS_WISH_TO_CLOSE_RUNNING_EAD),
                            string.Format(Resources.IDS_AD_CAPTION),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2))
                    {
                        return false;
                    }

                    ead.CancelEAD();
                    return true;
                }
            }
            else if (!_discoveryWasRunning &&
                     !_importMode &&
                     ead.IsFileOpen)
            {
                // Either unsaved import column edits or modified configuration trigger the save
                // prompt.
                bool modifiedResults = _resultsControl.IsImportColModified ||
                                       Configuration.IsModified;

                if (modifiedResults &&
                    (DialogResult.Yes ==
                     MessageBox.Show(
                         string.Format(Resources.IDS_WISH_TO_SAVE_CONFIG),
                         string.Format(Resources.IDS_AD_CAPTION),
                         MessageBoxButtons.YesNo,
                         MessageBoxIcon.Question)))
                {
                    SaveConfiguration();
                    _resultsControl.SaveImportColumnToDb();
                }

                if (EADEngine.RunUnderDX)
                {
                    return true;
                }
            }
            else
            {
                // Import mode finishes here: column saved, engine cancelled and import status
                // reported before the general import prompt is reached.
                if (_importMode)
                {
                    _resultsControl.SaveImportColumnToDb();
                    ead.CancelEAD();
                    ead.SetStatusID((int)ADStatus.AD_STAT_IMPORT);
                    return true;
                }

                if (_discoveryWasRunning && ead.IsFileOpen)
                {
                    _resultsControl.SaveImportColumnToDb();
                }
            }

            // Under RunUnderDX, a finished run with local parameters offers an import unless auto
            // import already did it: No turns import off, Cancel keeps the window open, Yes leaves
            // import as it is.
            if (EADEngine.RunUnderDX)
            {
                if (CaughtQuitEvent &&
                    Configuration.HasLocalParameters() &&
                    ("1" != Configuration.GetImportParam("ImportAfterRunAuto")))
                {
                    DialogResult res = MessageBox.Show(
                        string.Format(Resources.IDS_WISH_TO_IMPORT),
                        string.Format(Resources.IDS_AD_CAPTION),
                        MessageBoxButtons.YesNoCancel);

                    if (res == DialogResult.No)
                    {
                        ead.SetPerformImport(false);
                    }
                    else if (res == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }
            else    // standalone
            {
                // xButtonClicked is false when CloseProject calls this, which keeps the two
                // methods from calling each other.
                if (ead.IsFileOpen && xButtonClicked)
                {
                    CloseProject();
                }

                return true;
            }

            // Only the RunUnderDX path reaches this point; standalone returned above.
            _resultsControl.StopPolling();
            return true;
        }

        /// <summary>
        /// Runs after the window has closed: the tab controls, the database and the engine content
        /// are released.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            _resultsControl.Dispose();
            _reportsControl.Dispose();

            DBAccess.Instance.Dispose();
            EADEngine.DestroyEngineContent();

            base.OnClosed(e);
        }

        #region Utility-functions

        /// <summary>
        /// Builds the three tab panels into mainPanel next to the designer's log box, all docked to
        /// fill, so showing one and hiding the rest switches tabs. Only settings start visible, the
        /// taskbar entry appears only standalone, and the controls are enabled according to whether
        /// a project file is open.
        /// </summary>
        private void CustomizeForm()
        {
            SettingsControl = new SettingsTabControl(this);
            _resultsControl = new ResultsTab(this);
            _reportsControl = new NDReportsTab(EADEngine.RunUnderDX);

            mainPanel.Controls.Add(SettingsControl);
            mainPanel.Controls.Add(_resultsControl);
            mainPanel.Controls.Add(_reportsControl);

            SettingsControl.Dock = DockStyle.Fill;
            _resultsControl.Dock = DockStyle.Fill;
            _reportsControl.Dock = DockStyle.Fill;

            _resultsControl.Hide();
            logTextBox.Hide();
            _reportsControl.Hide();
            ShowInTaskbar = !EADEngine.RunUnderDX;
            _resultsControl.InitializeAppearance();
            _reportsControl.InitializeAppearance();

            EnableConfigurationOptions(EADEngine.CurrentEngine.IsFileOpen);
            SetDiscoveryLabelStatus(EDiscoveryStatus.eReadyToDiscover);
            UpdateDiscoveryButtons();
            // Despite the parameter name, the Log and Reports tab controls are shown only when
            // RunUnderDX is true.
            DisableNonDXMenus(EADEngine.RunUnderDX);
            SetWindowText("");
        }

        private void DisableNonDXMenus(bool visible)
        {
            reportsToolStripButton.Visible = visible;
            logToolStripButton.Visible = visible;
            mnuLog.Visible = visible;
            mnuReports.Visible = visible;
        }

        /// <summary>
        /// Project file commands and About are shown only in standalone mode; Main_Shown passes
        /// !RunUnderDX.
        /// </summary>
        private void ShowNonDXMenus(bool show)
        {
            newProjectToolStripMenuItem.Visible = show;
            openProjectToolStripMenuItem.Visible = show;
            closeProjectToolStripMenuItem.Visible = show;
            toolStripSeparatorNoDX.Visible = show;
            aboutToolStripMenuItem.Visible = show;
        }

        /// <summary>
        /// New and Open are allowed only with no project open, Close only with one open, and all
        /// three only when enable is true.
        /// </summary>
        private void EnableNonDXMenus(bool enable)
        {
            newProjectToolStripMenuItem.Enabled = !EADEngine.CurrentEngine.IsFileOpen && enable;
            openProjectToolStripMenuItem.Enabled = !EADEngine.CurrentEngine.IsFileOpen && enable;
            closeProjectToolStripMenuItem.Enabled = EADEngine.CurrentEngine.IsFileOpen && enable;
        }

        private void EnableMainControls(bool enable)
        {
            SettingsControl.Enabled = enable;
            toolStrip1.Enabled = enable;
            toolStrip2.Enabled = enable;
            mnuSettings.Enabled = enable;
            mnuResults.Enabled = enable;
        }

        /// <summary>
        /// Shows the updating text without storing it; StopLongOperation redraws the stored status,
        /// so calls must come in pairs.
        /// </summary>
        public void StartLongOperation()
        {
            SetDiscoveryLabelStatus(EDiscoveryStatus.eUpdating);
            Cursor = Cursors.WaitCursor;
        }

        public void StopLongOperation()
        {
            SetDiscoveryLabelStatus(CurrDiscoveryStatus);
            statusStrip.Items["lblMessage"].Text = "";
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sets label text and colours per state. eUpdating changes text only and keeps the
        /// previous colours. Refresh paints at once so the label is visible during long synchronous
        /// work. Every state except eUpdating becomes the stored status.
        /// </summary>
        private void SetDiscoveryLabelStatus(EDiscoveryStatus eDiscoveryStatus)
        {
            switch (eDiscoveryStatus)
            {
                case EDiscoveryStatus.eConfigurationIncomplete:
                    lblStatus.Text = string.Format(Resources.IDS_CONFIG_INCOMPLETE);
                    lblStatus.BackColor = Color.Yellow;
                    lblStatus.ForeColor = Color.Black;
                    break;
                case EDiscoveryStatus.eDiscovering:
                    lblStatus.Text = string.Format(Resources.IDS_STATUS_DISCOVERING);
                    lblStatus.BackColor = Color.Green;
                    lblStatus.ForeColor = Color.White;
                    break;
                case EDiscoveryStatus.eDiscoveryCompleted:
                    lblStatus.Text = string.Format(Resources.IDS_STATUS_COMPLETED, Resources.IDS_DISCOVERY);
                    lblStatus.BackColor = Color.Green;
                    lblStatus.ForeColor = Color.Black;
                    break;
                case EDiscoveryStatus.eDiscoveryAborted:
                    lblStatus.Text = string.Format(Resources.IDS_STATUS_ABORTED, Resources.IDS_DISCOVERY);
                    lblStatus.BackColor = Color.Yellow;
                    lblStatus.ForeColor = Color.Black;
                    break;
                case EDiscoveryStatus.eReadyToDiscover:
                    lblStatus.Text = string.Format(Resources.IDS_READY_TO_DISCOVER);
                    lblStatus.BackColor = Color.Green;
                    lblStatus.ForeColor = Color.Black;
                    break;
                case EDiscoveryStatus.eDiscoveryEncounteredError:
                    lblStatus.Text = string.Format(Resources.IDS_STATUS_ENCOUNTERED_ERROR, Resources.IDS_DISCOVERY);
                    lblStatus.BackColor = Color.Orange;
                    lblStatus.ForeColor = Color.White;
                    break;
                case EDiscoveryStatus.eUpdating:
                    lblStatus.Text = string.Format(Resources.IDS_STATUS_UPDATING);
                    break;
                case EDiscoveryStatus.eDiscoveryPaused:
                    lblStatus.Text = string.Format(Resources.IDS_STATUS_PAUSED, Resources.IDS_DISCOVERY);
                    lblStatus.BackColor = Color.Yellow;
                    lblStatus.ForeColor = Color.Black;
                    break;
                case EDiscoveryStatus.eDiscoveryTerminated:
                    lblStatus.Text = string.Format(Resources.IDS_STATUS_TERMINATED, Resources.IDS_DISCOVERY);
                    lblStatus.BackColor = Color.Orange;
                    lblStatus.ForeColor = Color.Black;
                    break;
            }

            Refresh();

            if (eDiscoveryStatus != EDiscoveryStatus.eUpdating)
            {
                CurrDiscoveryStatus = eDiscoveryStatus;
            }
        }

        /// <summary>
        /// Writes a progress message to the status strip's message label, if it exists.
        /// </summary>
        public void UpdateStatistics(string statusMsg)
        {
            if (statusStrip.Items.ContainsKey("lblMessage"))
            {
                statusStrip.Items["lblMessage"].Text = statusMsg;
            }
        }

        /// <summary>
        /// Measures the current session only; _prevAccumTime adds time from sessions before a pause
        /// that was saved and reopened.
        /// </summary>
        private readonly Stopwatch _discoveryStopWatch = new Stopwatch();
        private TimeSpan _prevAccumTime = TimeSpan.Zero;

        /// <summary>
        /// Example: 1 day 2 h 3 min 4 s gives a "1" plus day text prefix, then 2, 3 and 4 in the
        /// resource format; under a day the prefix is empty.
        /// </summary>
        private void SetTimeStatusLabel()
        {
            TimeSpan duration = _discoveryStopWatch.Elapsed + _prevAccumTime;

            string days = (duration.Days == 0)
                ? ""
                : duration.Days + string.Format(Resources.IDS_ELAPSED_DAY);

            string labelText =
                string.Format(
                Resources.IDS_ELAPSED_TIME,
                days,
                duration.Hours,
                duration.Minutes,
                duration.Seconds);

            elapsedTimeStatusLabel.Text = labelText;
        }

        /// <summary>
        /// Fires every second on the UI thread; the label updates only while the stopwatch runs.
        /// </summary>
        private void timerGuiUpdate_Tick(object sender, EventArgs e)
        {
            if (_isPaused)
            {
                // This should never happen (because timerGuiUpdate is stopped when paused)
                System.Diagnostics.Trace.WriteLine("Got timer tick while paused!!");
                return;
            }

            if (_discoveryStopWatch.IsRunning)
            {
                SetTimeStatusLabel();
            }
        }

        /// <summary>
        /// Stopping the timer alone would leave the label up to a second behind, so it is redrawn
        /// once more.
        /// </summary>
        private void StopTimerGuiUpdate()
        {
            timerGuiUpdate.Stop();
            SetTimeStatusLabel();
        }

        #endregion Utility-functions

         #region Log Reader

        /// <summary>
        /// Reads log size and threshold from engine config, defaulting to 50000 and 10000. A
        /// conversion failure exits the whole block, so the fields keep earlier values, 0 on first
        /// call; a bad size also skips reading the threshold.
        /// </summary>
        private void GetRegistryLogValues()
        {
            try
            {
                string val = EADEngine.GetConfigParam(MAX_BUFFER_LOG_SIZE, MAX_BUFFER_LOG_SIZE_VAL.ToString());

                _bufferLogSize = Convert.ToInt32(val, 10);
                int defaultVal = 10000;
                val = EADEngine.GetConfigParam(BUFFER_LOG_THRESHOLD, defaultVal.ToString());
                _bufferLogThreshold = Convert.ToInt32(val, 10);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The timer is removed before the final drain so no timed read runs alongside it;
        /// remaining text is read, then the stream is closed and cleared.
        /// </summary>
        private void CloseLogReader()
        {
            // finish reading
            if (_fs != null)
            {
                DestroyLogReaderTimer();
                ReadLogChunk();
                _fs.Close();
                _fs.Dispose();
                _fs = null;
            }
        }

        /// <summary>
        /// Returns false only when the DisableGulLog param is "1". The file, named after the
        /// project database plus "_log.txt" in the application data log folder, is opened read-only
        /// with ReadWrite sharing so the engine can keep writing, and positioned at its end. An
        /// open failure is swallowed, leaving _fs null while still returning true.
        /// </summary>
        private bool StartLogReader()
        {
            CloseLogReader();
            var retVal = true;

            try
            {
                retVal = "1" != Configuration.GetLocalParam("DisableGulLog", "");

                if (retVal)
                {
                    var folder =
                        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Solbetia\ND\log\";

                    Directory.CreateDirectory(folder);

                    var logName =
                        Path.GetFileNameWithoutExtension(DBAccess.NdrFileName);

                    var path = folder + logName + "_log.txt";
                    _fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    _fs.Seek(0, SeekOrigin.End);
                }
            }
            catch (Exception)
            {
            }

            return retVal;
        }

        private void DestroyLogReaderTimer()
        {
            if (_timerTextLog != null)
            {
                _timerTextLog.Dispose();
                _timerTextLog = null;
            }
        }

        /// <summary>
        /// One-second, one-shot timer; each tick re-arms it only while the engine runs and the log
        /// is visible. If the log is hidden now, logTextBox_VisibleChanged starts it later. Returns
        /// false when no log stream is open.
        /// </summary>
        private bool CreateLogReaderTimer()
        {
            DestroyLogReaderTimer();

            if (_fs == null)
                return false;

            _timerTextLog =
                new Timer(1000);

            _timerTextLog.Elapsed +=
                new ElapsedEventHandler(_timerTextLog_Elapsed);

            _timerTextLog.AutoReset = false;

            if (logTextBox.Visible)
            {
                _timerTextLog.Start();
            }

            return true;
        }

        /// <summary>
        /// Runs on a thread-pool thread, which is named and lowered in priority the first time;
        /// ReadLogChunk moves the UI work onto the UI thread.
        /// </summary>
        private void _timerTextLog_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
            {
                Thread.CurrentThread.Name = "LogUpdaterThread";
                Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
            }

            ReadLogChunk();

            if (EADEngine.CurrentEngine.IsADRunning() && logTextBox.Visible)
            {
                _timerTextLog.Start();
            }
        }

        /// <summary>
        /// Reads bytes written since the last read. A backlog larger than _bufferLogSize is skipped
        /// except its last _bufferLogThreshold bytes, and the box is then replaced. Example: size
        /// 50000, threshold 10000, backlog 80000: the last 10000 bytes are read. Bytes are decoded
        /// as ASCII, so any byte above 127 shows as '?'.
        /// </summary>
        private void ReadLogChunk()
        {
            if ((_fs == null) || (!_fs.CanRead))
                return;

            long currentSize = _fs.Length;
            long currentPosition = _fs.Position;

            if (currentSize > currentPosition)
            {
                long l = currentSize - currentPosition;
                bool clearCurrentLog = false;

                if (l > _bufferLogSize)
                {
                    l = _bufferLogThreshold;
                    // Seeking back from the end discards the older part of the backlog.
                    _fs.Seek(-l, SeekOrigin.End);
                    clearCurrentLog = true;
                }

                var buffer = new byte[l];
                _fs.Read(buffer, 0, buffer.Length);
                string txt = Encoding.ASCII.GetString(buffer);

                // Timer reads arrive off the UI thread, so the text box update is marshalled with
                // Invoke.
                if (InvokeRequired)
                {
                    logTextBox.Invoke(new EventHandler(
                        delegate
                        {
                            ExternalLogReadGuiUpdate(txt, clearCurrentLog);
                        }));
                }
                else
                {
                    ExternalLogReadGuiUpdate(txt, clearCurrentLog);
                }
            }
        }

        /// <summary>
        /// Appends new text, then trims. A skipped backlog replaces all earlier text with "...\n".
        /// Otherwise, past _bufferLogSize characters, the first _bufferLogThreshold are replaced
        /// with "...": with 50000 and 10000, a box at 49990 receiving 20 reaches 50010 and drops to
        /// 40003. Without auto scroll a focused box loses focus so it won't follow; with it, an
        /// unfocused box scrolls to the caret.
        /// </summary>
        private void ExternalLogReadGuiUpdate(string txt, bool clearCurrentLog)
        {
            logTextBox.SuspendLayout();

            int current = logTextBox.Text.Length;
            logTextBox.AppendText(txt);

            if (clearCurrentLog)
            {
                logTextBox.SelectionStart = 0;
                logTextBox.SelectionLength = current;
                logTextBox.SelectedText = "...\n";
                logTextBox.SelectionStart = logTextBox.TextLength;
            }
            else if (logTextBox.TextLength > _bufferLogSize)
            {
                logTextBox.SelectionStart = 0;
                logTextBox.SelectionLength = _bufferLogThreshold;
                logTextBox.SelectedText = "...";
                logTextBox.SelectionStart = logTextBox.TextLength;
            }

            bool focused = logTextBox.Focused;

            if (!autoScrollToolStripMenuItem.Checked && focused)
            {
                mainPanel.Focus();
            }
            else if (autoScrollToolStripMenuItem.Checked && !focused)
            {
                logTextBox.ScrollToCaret();
            }

            logTextBox.ResumeLayout();
        }

        /// <summary>
        /// While hidden the timer stops re-arming. Showing the log with the engine idle reads once;
        /// showing it during a run, with the timer stopped, catches up and restarts the timer.
        /// </summary>
        private void logTextBox_VisibleChanged(object sender, EventArgs e)
        {
            if (!EADEngine.CurrentEngine.IsADRunning() && logTextBox.Visible)
            {
                ReadLogChunk();
            }
            else if (logTextBox.Visible &&
                     _timerTextLog != null &&
                     !_timerTextLog.Enabled)
            {
                // read all updates since last time
                ReadLogChunk();
                _timerTextLog.Start();
            }
        }
        #endregion Logging

        /// <summary>
        /// Opens the reports dialog for a project file on its own, outside this window. It checks
        /// the file exists, binds the database to it, shows the dialog only if its configuration
        /// loaded, then always releases the database and engine content.
        /// </summary>
        public static void OpenReportsDialog(string ndrPath)
        {
            string quickViewReports = @"Quick View Reports";

            if (!File.Exists(ndrPath))
            {
                MessageBox.Show(
                    "Could not load Quick View Reports:\nMissing *.NDR file",
                    quickViewReports,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return;
            }

            DBAccess.Create(ndrPath, EADEngine.GetNdrPassword());

            EADEngine ead = EADEngine.CurrentEngine;

            var dlg = new ReportsDialog();

            if (dlg.IsLoaded())
            {
                dlg.ShowDialog();
            }
            else
            {
                MessageBox.Show(
                    "Could not load Quick View Reports:\nMissing or empty reports configuration file",
                    quickViewReports,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            DBAccess.Instance.Dispose();
            EADEngine.DestroyEngineContent();
        }

        /// <summary>
        /// F1 opens the main help topic unless a file dialog set _skipShowHelp; Handled is set
        /// either way so default help handling does not run.
        /// </summary>
        private void Main_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                if (!_skipShowHelp)
                {
                    DaldeTix.HelpManager.RunHelp("Solbetia Discovery Main");
                }
                
                hlpevent.Handled = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the engine version in the About window; any failure is swallowed.
        /// </summary>
        private void mnuAbout_Click(object sender, EventArgs e)
        {
            try
            {
                string version = EADEngine.GetEngineVersion();
                AboutWindow aboutWin = new AboutWindow(version);
                aboutWin.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Designer-created controls; the tab, run and log logic above refers to them by these
        /// names.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStrip toolStrip1;
        private StatusStrip statusStrip;
        private ToolStripProgressBar RunProgress;
        private ToolStripButton btnLoadSettings;
        private ToolStripButton btnSaveSettings;
        private ToolStripButton btnRun;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton btnStop;
        private ToolStripSeparator toolStripSeparator6;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripLoadSettings;
        private ToolStripMenuItem toolStripSaveSettings;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripExit;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem mnuSettings;
        private ToolStripMenuItem mnuResults;
        private ToolStripMenuItem mnuLog;
        private ToolStripMenuItem discoverToolStripMenuItem;
        private ToolStripMenuItem mnuRun;
        private ToolStripMenuItem mnuStop;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem mnuHelp;
        private ToolStripStatusLabel lblMessage;
        private System.Windows.Forms.Timer timerGuiUpdate;
        private ToolStripStatusLabel elapsedTimeStatusLabel;
        private ToolStripStatusLabel lblStatus;
        private ToolStripContainer toolStripContainer;
        private RichTextBox logTextBox;
        private Panel mainPanel;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem toolStripLoadDefaultSettings;
        private ToolTip toolTipMain;
        private ToolStripButton refreshToolStripButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem openProjectToolStripMenuItem;
        private ToolStripMenuItem newProjectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparatorNoDX;
        private ToolStripMenuItem closeProjectToolStripMenuItem;
        private ToolStripMenuItem exportResultsToolStripMenuItem;
        private ToolStripButton clearToolStripButton;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem autoScrollToolStripMenuItem;
        private ToolStripButton btnPause;
        private ToolStripMenuItem mnuPause;
        private ToolStrip toolStrip2;
        private ToolStripButton settingsToolStripButton;
        private ToolStripButton resultsToolStripButton;
        private ToolStripButton logToolStripButton;
        private ToolStripButton reportsToolStripButton;
        private ToolStripMenuItem mnuReports;
        private ToolStripMenuItem aboutToolStripMenuItem;

        /// <summary>
        /// Disposes designer components such as the timer and tooltip; the tab controls, database
        /// and engine are released in OnClosed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout and wires the events. Start state: settings tab checked;
        /// Pause, Stop, Reports, refresh, clear, export and settings file commands disabled; auto
        /// scroll checked with check-on-click; GUI timer at 1000 ms. Shortcuts: Ctrl+1 to Ctrl+4
        /// pick tabs, F5 runs, Ctrl+F5 pauses, Shift+F5 stops.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.toolStripContainer = new ToolStripContainer();
            this.toolStrip2 = new ToolStrip();
            this.settingsToolStripButton = new ToolStripButton();
            this.resultsToolStripButton = new ToolStripButton();
            this.logToolStripButton = new ToolStripButton();
            this.reportsToolStripButton = new ToolStripButton();
            this.toolStrip1 = new ToolStrip();
            this.btnLoadSettings = new ToolStripButton();
            this.btnSaveSettings = new ToolStripButton();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.refreshToolStripButton = new ToolStripButton();
            this.clearToolStripButton = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.btnRun = new ToolStripButton();
            this.btnPause = new ToolStripButton();
            this.btnStop = new ToolStripButton();
            this.menuStrip1 = new MenuStrip();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.newProjectToolStripMenuItem = new ToolStripMenuItem();
            this.openProjectToolStripMenuItem = new ToolStripMenuItem();
            this.closeProjectToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparatorNoDX = new ToolStripSeparator();
            this.toolStripLoadSettings = new ToolStripMenuItem();
            this.toolStripSaveSettings = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripLoadDefaultSettings = new ToolStripMenuItem();
            this.exportResultsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripExit = new ToolStripMenuItem();
            this.viewToolStripMenuItem = new ToolStripMenuItem();
            this.mnuSettings = new ToolStripMenuItem();
            this.mnuResults = new ToolStripMenuItem();
            this.mnuLog = new ToolStripMenuItem();
            this.mnuReports = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.clearToolStripMenuItem = new ToolStripMenuItem();
            this.autoScrollToolStripMenuItem = new ToolStripMenuItem();
            this.discoverToolStripMenuItem = new ToolStripMenuItem();
            this.mnuRun = new ToolStripMenuItem();
            this.mnuPause = new ToolStripMenuItem();
            this.mnuStop = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.mnuHelp = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.statusStrip = new StatusStrip();
            this.lblStatus = new ToolStripStatusLabel();
            this.RunProgress = new ToolStripProgressBar();
            this.lblMessage = new ToolStripStatusLabel();
            this.elapsedTimeStatusLabel = new ToolStripStatusLabel();
            this.timerGuiUpdate = new System.Windows.Forms.Timer(this.components);
            this.logTextBox = new RichTextBox();
            this.mainPanel = new Panel();
            this.toolTipMain = new ToolTip(this.components);
            this.toolStripContainer.ContentPanel.SuspendLayout();
            this.toolStripContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(61, 4);
            // 
            // toolStripContainer
            // 
            this.toolStripContainer.BottomToolStripPanelVisible = false;
            this.toolStripContainer.ContentPanel.Controls.Add(this.toolStrip2);
            this.toolStripContainer.ContentPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer.ContentPanel.Size = new Size(946, 26);
            this.toolStripContainer.Dock = DockStyle.Top;
            this.toolStripContainer.LeftToolStripPanelVisible = false;
            this.toolStripContainer.Location = new Point(0, 0);
            this.toolStripContainer.Name = "toolStripContainer";
            this.toolStripContainer.RightToolStripPanelVisible = false;
            this.toolStripContainer.Size = new Size(946, 50);
            this.toolStripContainer.TabIndex = 6;
            this.toolStripContainer.Text = "toolStripContainer1";
            this.toolStripContainer.TopToolStripPanel.Controls.Add(this.menuStrip1);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.toolStrip2.Dock = DockStyle.None;
            this.toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
                this.settingsToolStripButton,
                this.resultsToolStripButton,
                this.logToolStripButton,
                this.reportsToolStripButton});
            this.toolStrip2.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip2.Location = new Point(683, 1);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new Size(265, 25);
            this.toolStrip2.TabIndex = 8;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // settingsToolStripButton
            // 
            this.settingsToolStripButton.Checked = true;
            this.settingsToolStripButton.CheckState = CheckState.Checked;
            this.settingsToolStripButton.Image = ((Image)(resources.GetObject("settingsToolStripButton.Image")));
            this.settingsToolStripButton.ImageTransparentColor = Color.Magenta;
            this.settingsToolStripButton.Name = "settingsToolStripButton";
            this.settingsToolStripButton.Size = new Size(69, 22);
            this.settingsToolStripButton.Text = "&Settings";
            this.settingsToolStripButton.ToolTipText = "View settings";
            this.settingsToolStripButton.CheckedChanged += new EventHandler(this.settingsToolStripButton_CheckedChanged);
            this.settingsToolStripButton.Click += new EventHandler(this.btnTabSetting_Clicked);
            // 
            // resultsToolStripButton
            // 
            this.resultsToolStripButton.Image = ((Image)(resources.GetObject("resultsToolStripButton.Image")));
            this.resultsToolStripButton.ImageTransparentColor = Color.Magenta;
            this.resultsToolStripButton.Name = "resultsToolStripButton";
            this.resultsToolStripButton.Size = new Size(64, 22);
            this.resultsToolStripButton.Text = "&Results";
            this.resultsToolStripButton.ToolTipText = "View results";
            this.resultsToolStripButton.CheckedChanged += new EventHandler(this.resultsToolStripButton_CheckedChanged);
            this.resultsToolStripButton.Click += new EventHandler(this.btnTabResult_Clicked);
            // 
            // logToolStripButton
            // 
            this.logToolStripButton.Image = ((Image)(resources.GetObject("logToolStripButton.Image")));
            this.logToolStripButton.ImageTransparentColor = Color.Magenta;
            this.logToolStripButton.Name = "logToolStripButton";
            this.logToolStripButton.Size = new Size(47, 22);
            this.logToolStripButton.Text = "&Log";
            this.logToolStripButton.ToolTipText = "View log";
            this.logToolStripButton.CheckedChanged += new EventHandler(this.logToolStripButton_CheckedChanged);
            this.logToolStripButton.Click += new EventHandler(this.btnTabLog_Clicked);
            // 
            // reportsToolStripButton
            // 
            this.reportsToolStripButton.Enabled = false;
            this.reportsToolStripButton.ImageTransparentColor = Color.Magenta;
            this.reportsToolStripButton.Name = "reportsToolStripButton";
            this.reportsToolStripButton.Size = new Size(51, 22);
            this.reportsToolStripButton.Text = "&Reports";
            this.reportsToolStripButton.ToolTipText = "View reports";
            this.reportsToolStripButton.CheckedChanged += new EventHandler(this.reportsToolStripButton_CheckedChanged);
            this.reportsToolStripButton.Click += new EventHandler(this.btnTabReports_Clicked);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AccessibleRole = AccessibleRole.ToolBar;
            this.toolStrip1.Dock = DockStyle.Bottom;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.btnLoadSettings,
                this.btnSaveSettings,
                this.toolStripSeparator6,
                this.refreshToolStripButton,
                this.clearToolStripButton,
                this.toolStripSeparator4,
                this.btnRun,
                this.btnPause,
                this.btnStop});
            this.toolStrip1.Location = new Point(0, 1);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(946, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnLoadSettings
            // 
            this.btnLoadSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnLoadSettings.Image = ((Image)(resources.GetObject("btnLoadSettings.Image")));
            this.btnLoadSettings.ImageTransparentColor = Color.Magenta;
            this.btnLoadSettings.Name = "btnLoadSettings";
            this.btnLoadSettings.Size = new Size(23, 22);
            this.btnLoadSettings.Text = "Load Settings";
            this.btnLoadSettings.ToolTipText = "Load settings from file";
            this.btnLoadSettings.Click += new EventHandler(this.btnLoadSettings_Clicked);
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnSaveSettings.Image = ((Image)(resources.GetObject("btnSaveSettings.Image")));
            this.btnSaveSettings.ImageTransparentColor = Color.Magenta;
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new Size(23, 22);
            this.btnSaveSettings.Text = "Save Settings";
            this.btnSaveSettings.ToolTipText = "Save settings to file";
            this.btnSaveSettings.Click += new EventHandler(this.btnSaveSettings_Clicked);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(6, 25);
            // 
            // refreshToolStripButton
            // 
            this.refreshToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.refreshToolStripButton.Enabled = false;
            this.refreshToolStripButton.Image = ((Image)(resources.GetObject("refreshToolStripButton.Image")));
            this.refreshToolStripButton.ImageTransparentColor = Color.Magenta;
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Size = new Size(23, 22);
            this.refreshToolStripButton.ToolTipText = "Refresh discovery results table";
            this.refreshToolStripButton.Click += new EventHandler(this.refreshToolStripButton_Clicked);
            // 
            // clearToolStripButton
            // 
            this.clearToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.clearToolStripButton.Enabled = false;
            this.clearToolStripButton.Image = ((Image)(resources.GetObject("clearToolStripButton.Image")));
            this.clearToolStripButton.ImageTransparentColor = Color.Magenta;
            this.clearToolStripButton.Name = "clearToolStripButton";
            this.clearToolStripButton.Size = new Size(23, 22);
            this.clearToolStripButton.ToolTipText = "Clear logging";
            this.clearToolStripButton.Click += new EventHandler(this.clearToolStripButton_Clicked);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 25);
            // 
            // btnRun
            // 
            this.btnRun.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnRun.Image = ((Image)(resources.GetObject("btnRun.Image")));
            this.btnRun.ImageTransparentColor = Color.Magenta;
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(23, 22);
            this.btnRun.Text = "Run";
            this.btnRun.ToolTipText = "Run discovery";
            this.btnRun.Click += new EventHandler(this.btnRun_Clicked);
            // 
            // btnPause
            // 
            this.btnPause.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnPause.Enabled = false;
            this.btnPause.Image = ((Image)(resources.GetObject("btnPause.Image")));
            this.btnPause.ImageTransparentColor = Color.Magenta;
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new Size(23, 22);
            this.btnPause.Text = "Pause";
            this.btnPause.ToolTipText = "Pause discovery";
            this.btnPause.Click += new EventHandler(this.btnPause_Clicked);
            // 
            // btnStop
            // 
            this.btnStop.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnStop.Enabled = false;
            this.btnStop.Image = ((Image)(resources.GetObject("btnStop.Image")));
            this.btnStop.ImageTransparentColor = Color.Magenta;
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(23, 22);
            this.btnStop.Text = "Stop";
            this.btnStop.ToolTipText = "Stop discovery";
            this.btnStop.Click += new EventHandler(this.btnStop_Clicked);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = DockStyle.None;
            this.menuStrip1.GripMargin = new Padding(2);
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem1,
                this.viewToolStripMenuItem,
                this.discoverToolStripMenuItem,
                this.helpToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(946, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                this.newProjectToolStripMenuItem,
                this.openProjectToolStripMenuItem,
                this.closeProjectToolStripMenuItem,
                this.toolStripSeparatorNoDX,
                this.toolStripLoadSettings,
                this.toolStripSaveSettings,
                this.toolStripSeparator5,
                this.toolStripLoadDefaultSettings,
                this.exportResultsToolStripMenuItem,
                this.toolStripSeparator1,
                this.toolStripExit});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(37, 20);
            this.toolStripMenuItem1.Text = "&File";
            // 
            // newProjectToolStripMenuItem
            // 
            this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
            this.newProjectToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
            this.newProjectToolStripMenuItem.Size = new Size(188, 22);
            this.newProjectToolStripMenuItem.Text = "&New Project";
            this.newProjectToolStripMenuItem.Click += new EventHandler(this.newProjectToolStripMenuItem_Clicked);
            // 
            // openProjectToolStripMenuItem
            // 
            this.openProjectToolStripMenuItem.Name = "openProjectToolStripMenuItem";
            this.openProjectToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            this.openProjectToolStripMenuItem.Size = new Size(188, 22);
            this.openProjectToolStripMenuItem.Text = "&Open Project";
            this.openProjectToolStripMenuItem.Click += new EventHandler(this.openProjectToolStripMenuItem_Clicked);
            // 
            // closeProjectToolStripMenuItem
            // 
            this.closeProjectToolStripMenuItem.Enabled = false;
            this.closeProjectToolStripMenuItem.Name = "closeProjectToolStripMenuItem";
            this.closeProjectToolStripMenuItem.Size = new Size(188, 22);
            this.closeProjectToolStripMenuItem.Text = "Close Project";
            this.closeProjectToolStripMenuItem.Click += new EventHandler(this.closeProjectToolStripMenuItem_Clicked);
            // 
            // toolStripSeparatorNoDX
            // 
            this.toolStripSeparatorNoDX.Name = "toolStripSeparatorNoDX";
            this.toolStripSeparatorNoDX.Size = new Size(185, 6);
            // 
            // toolStripLoadSettings
            // 
            this.toolStripLoadSettings.Enabled = false;
            this.toolStripLoadSettings.Image = ((Image)(resources.GetObject("toolStripLoadSettings.Image")));
            this.toolStripLoadSettings.Name = "toolStripLoadSettings";
            this.toolStripLoadSettings.ShortcutKeys = Keys.Control | Keys.L;
            this.toolStripLoadSettings.Size = new Size(188, 22);
            this.toolStripLoadSettings.Text = "&Load Settings";
            this.toolStripLoadSettings.Click += new EventHandler(this.btnLoadSettings_Clicked);
            // 
            // toolStripSaveSettings
            // 
            this.toolStripSaveSettings.Enabled = false;
            this.toolStripSaveSettings.Image = ((Image)(resources.GetObject("toolStripSaveSettings.Image")));
            this.toolStripSaveSettings.Name = "toolStripSaveSettings";
            this.toolStripSaveSettings.ShortcutKeys = Keys.Control | Keys.S;
            this.toolStripSaveSettings.Size = new Size(188, 22);
            this.toolStripSaveSettings.Text = "&Save Settings";
            this.toolStripSaveSettings.Click += new EventHandler(this.btnSaveSettings_Clicked);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(185, 6);
            // 
            // toolStripLoadDefaultSettings
            // 
            this.toolStripLoadDefaultSettings.Enabled = false;
            this.toolStripLoadDefaultSettings.Name = "toolStripLoadDefaultSettings";
            this.toolStripLoadDefaultSettings.Size = new Size(188, 22);
            this.toolStripLoadDefaultSettings.Text = "Load &Default Settings";
            this.toolStripLoadDefaultSettings.Click += new EventHandler(this.loadDefaultSettingsToolStripMenuItem_Clicked);
            // 
            // exportResultsToolStripMenuItem
            // 
            this.exportResultsToolStripMenuItem.Enabled = false;
            this.exportResultsToolStripMenuItem.Image = ((Image)(resources.GetObject("exportResultsToolStripMenuItem.Image")));
            this.exportResultsToolStripMenuItem.Name = "exportResultsToolStripMenuItem";
            this.exportResultsToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.E;
            this.exportResultsToolStripMenuItem.Size = new Size(188, 22);
            this.exportResultsToolStripMenuItem.Text = "&Export Results";
            this.exportResultsToolStripMenuItem.Click += new EventHandler(this.exportDiscoveryResultsToolStripMenuItem_Clicked);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(185, 6);
            // 
            // toolStripExit
            // 
            this.toolStripExit.Image = ((Image)(resources.GetObject("toolStripExit.Image")));
            this.toolStripExit.Name = "toolStripExit";
            this.toolStripExit.Size = new Size(188, 22);
            this.toolStripExit.Text = "E&xit";
            this.toolStripExit.Click += new EventHandler(this.toolStripExit_Clicked);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuSettings,
                this.mnuResults,
                this.mnuLog,
                this.mnuReports,
                this.toolStripSeparator2,
                this.refreshToolStripMenuItem,
                this.clearToolStripMenuItem,
                this.autoScrollToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // mnuSettings
            // 
            this.mnuSettings.Checked = true;
            this.mnuSettings.CheckState = CheckState.Checked;
            this.mnuSettings.Image = ((Image)(resources.GetObject("mnuSettings.Image")));
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.ShortcutKeys = Keys.Control | Keys.D1;
            this.mnuSettings.Size = new Size(172, 22);
            this.mnuSettings.Text = "&Settings";
            this.mnuSettings.CheckStateChanged += new EventHandler(this.mnuTab_CheckStateChanged);
            this.mnuSettings.Click += new EventHandler(this.mnuTab_Clicked);
            // 
            // mnuResults
            // 
            this.mnuResults.Image = ((Image)(resources.GetObject("mnuResults.Image")));
            this.mnuResults.Name = "mnuResults";
            this.mnuResults.ShortcutKeys = Keys.Control | Keys.D2;
            this.mnuResults.Size = new Size(172, 22);
            this.mnuResults.Text = "&Results";
            this.mnuResults.CheckStateChanged += new EventHandler(this.mnuTab_CheckStateChanged);
            this.mnuResults.Click += new EventHandler(this.mnuTab_Clicked);
            // 
            // mnuLog
            // 
            this.mnuLog.Image = ((Image)(resources.GetObject("mnuLog.Image")));
            this.mnuLog.Name = "mnuLog";
            this.mnuLog.ShortcutKeys = Keys.Control | Keys.D3;
            this.mnuLog.Size = new Size(172, 22);
            this.mnuLog.Text = "&Log";
            this.mnuLog.CheckStateChanged += new EventHandler(this.mnuTab_CheckStateChanged);
            this.mnuLog.Click += new EventHandler(this.mnuTab_Clicked);
            // 
            // mnuReports
            // 
            this.mnuReports.Enabled = false;
            this.mnuReports.Name = "mnuReports";
            this.mnuReports.ShortcutKeys = Keys.Control | Keys.D4;
            this.mnuReports.Size = new Size(172, 22);
            this.mnuReports.Text = "&Reports";
            this.mnuReports.CheckStateChanged += new EventHandler(this.mnuTab_CheckStateChanged);
            this.mnuReports.Click += new EventHandler(this.mnuTab_Clicked);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(169, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Enabled = false;
            this.refreshToolStripMenuItem.Image = ((Image)(resources.GetObject("refreshToolStripMenuItem.Image")));
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new Size(172, 22);
            this.refreshToolStripMenuItem.Text = "Re&fresh";
            this.refreshToolStripMenuItem.Click += new EventHandler(this.refreshToolStripButton_Clicked);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Enabled = false;
            this.clearToolStripMenuItem.Image = ((Image)(resources.GetObject("clearToolStripMenuItem.Image")));
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = Keys.Delete;
            this.clearToolStripMenuItem.Size = new Size(172, 22);
            this.clearToolStripMenuItem.Text = "&Clear Logging";
            this.clearToolStripMenuItem.Click += new EventHandler(this.clearToolStripButton_Clicked);
            // 
            // autoScrollToolStripMenuItem
            // 
            this.autoScrollToolStripMenuItem.Checked = true;
            this.autoScrollToolStripMenuItem.CheckOnClick = true;
            this.autoScrollToolStripMenuItem.CheckState = CheckState.Checked;
            this.autoScrollToolStripMenuItem.Enabled = false;
            this.autoScrollToolStripMenuItem.Name = "autoScrollToolStripMenuItem";
            this.autoScrollToolStripMenuItem.Size = new Size(172, 22);
            this.autoScrollToolStripMenuItem.Text = "&Auto Scroll";
            this.autoScrollToolStripMenuItem.CheckStateChanged += new EventHandler(this.autoScrollToolStripMenuItem_CheckStateChanged);
            // 
            // discoverToolStripMenuItem
            // 
            this.discoverToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuRun,
                this.mnuPause,
                this.mnuStop});
            this.discoverToolStripMenuItem.Name = "discoverToolStripMenuItem";
            this.discoverToolStripMenuItem.Size = new Size(64, 20);
            this.discoverToolStripMenuItem.Text = "&Discover";
            // 
            // mnuRun
            // 
            this.mnuRun.Image = ((Image)(resources.GetObject("mnuRun.Image")));
            this.mnuRun.Name = "mnuRun";
            this.mnuRun.ShortcutKeys = Keys.F5;
            this.mnuRun.Size = new Size(151, 22);
            this.mnuRun.Text = "&Run";
            this.mnuRun.Click += new EventHandler(this.btnRun_Clicked);
            // 
            // mnuPause
            // 
            this.mnuPause.Enabled = false;
            this.mnuPause.Image = ((Image)(resources.GetObject("mnuPause.Image")));
            this.mnuPause.Name = "mnuPause";
            this.mnuPause.ShortcutKeys = Keys.Control | Keys.F5;
            this.mnuPause.Size = new Size(151, 22);
            this.mnuPause.Text = "&Pause";
            this.mnuPause.Click += new EventHandler(this.btnPause_Clicked);
            // 
            // mnuStop
            // 
            this.mnuStop.Enabled = false;
            this.mnuStop.Image = ((Image)(resources.GetObject("mnuStop.Image")));
            this.mnuStop.Name = "mnuStop";
            this.mnuStop.ShortcutKeys = Keys.Shift | Keys.F5;
            this.mnuStop.Size = new Size(151, 22);
            this.mnuStop.Text = "&Stop";
            this.mnuStop.Click += new EventHandler(this.btnStop_Clicked);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.mnuHelp,
                this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // mnuHelp
            // 
            this.mnuHelp.Image = ((Image)(resources.GetObject("mnuHelp.Image")));
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.ShortcutKeys = Keys.F1;
            this.mnuHelp.Size = new Size(118, 22);
            this.mnuHelp.Text = "&Help";
            this.mnuHelp.Click += new EventHandler(this.mnuHelp_Clicked);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(118, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new EventHandler(this.mnuAbout_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
                this.lblStatus,
                this.RunProgress,
                this.lblMessage,
                this.elapsedTimeStatusLabel});
            this.statusStrip.Location = new Point(0, 544);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(946, 22);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 7;
            this.statusStrip.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = false;
            this.lblStatus.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(208, 17);
            this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // RunProgress
            // 
            this.RunProgress.Name = "RunProgress";
            this.RunProgress.Size = new Size(100, 16);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = false;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(300, 17);
            this.lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // elapsedTimeStatusLabel
            // 
            this.elapsedTimeStatusLabel.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.elapsedTimeStatusLabel.ImageAlign = ContentAlignment.MiddleLeft;
            this.elapsedTimeStatusLabel.Name = "elapsedTimeStatusLabel";
            this.elapsedTimeStatusLabel.Padding = new Padding(40, 0, 0, 0);
            this.elapsedTimeStatusLabel.Size = new Size(162, 17);
            this.elapsedTimeStatusLabel.Text = "Elapsed time: 00:00:00";
            // 
            // timerGuiUpdate
            // 
            this.timerGuiUpdate.Interval = 1000;
            this.timerGuiUpdate.Tick += new EventHandler(this.timerGuiUpdate_Tick);
            // 
            // logTextBox
            // 
            this.logTextBox.BackColor = SystemColors.Window;
            this.logTextBox.Dock = DockStyle.Fill;
            this.logTextBox.Location = new Point(0, 0);
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.ReadOnly = true;
            this.logTextBox.Size = new Size(946, 494);
            this.logTextBox.TabIndex = 8;
            this.logTextBox.Text = "";
            this.logTextBox.VisibleChanged += new EventHandler(this.logTextBox_VisibleChanged);
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.logTextBox);
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new Point(0, 50);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(946, 494);
            this.mainPanel.TabIndex = 9;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(946, 566);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStripContainer);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(450, 300);
            this.Name = "Main";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = DISCOVERY_TITLE;
            this.FormClosing += new FormClosingEventHandler(this.Main_FormClosing);
            this.Shown += new EventHandler(this.Main_Shown);
            this.HelpRequested += new HelpEventHandler(this.Main_HelpRequested);
            this.toolStripContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainer.ContentPanel.PerformLayout();
            this.toolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainer.ResumeLayout(false);
            this.toolStripContainer.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

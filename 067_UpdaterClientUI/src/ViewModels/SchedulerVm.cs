using System;
using UpdaterServiceSetting;

namespace UpdaterClientUI.ViewModels
{
    /// <summary>
    /// Scheduler view model
    /// </summary>
    public class SchedulerVm : ViewModelBase
    {
        #region Members

        private ScheduleMode _mode;

        private DailySchedule _weeklyDay;

        private DateTime _time;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerVm"/> class.
        /// </summary>
        public SchedulerVm()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerVm"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        public SchedulerVm(ScheduleInfo info)
        {
            Mode = info.Mode;
            // WeeklyDay is filled from info.WeekDaily.
            WeeklyDay = info.WeekDaily;
            Time = info.Time;

            // Attached after loading from info so the initial values do not set HasChanged.
            PropertyChanged += (sender, e) => HasChanged = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public ScheduleMode Mode
        {
            get { return _mode; }
            set
            {
                // Mode notifies only when it changes, so re-selecting the same mode leaves
                // HasChanged untouched.
                if (_mode != value)
                {
                    _mode = value;
                    RaisePropertyChanged("Mode");
                }
            }
        }

        /// <summary>
        /// Gets or sets the weekly day.
        /// </summary>
        /// <value>
        /// The weekly day.
        /// </value>
        public DailySchedule WeeklyDay
        {
            get { return _weeklyDay; }
            set
            {
                // WeeklyDay and Time notify on every assignment, so re-setting the same value
                // still sets HasChanged.
                _weeklyDay = value;
                RaisePropertyChanged("WeeklyDay");
            }
        }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        public DateTime Time
        {
            get { return _time; }
            set
            {
                _time = value;
                RaisePropertyChanged("Time");
            }
        }

        #endregion
    }
}

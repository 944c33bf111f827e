/*
 * Tracks one item under discovery as a view model: accumulated error text, the state it is in now,
 * and a record of how each state finished and in which run. SetCompletionState files the outcome
 * under the name of CurState, so CurState must be set before it is called. The Is...Completed
 * queries then compare the stored run id with DiscoveryManager.Inst.CurrentRunId, so an outcome
 * left from an earlier run does not count as done. Each property setter raises a change
 * notification only when the value really changes. Derived nodes supply the log key and progress
 * area used when an SNMP failure is reported.
 */
using NDEngine.General.Managers;
using NDEngine.Output;
using NDEngine.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;

namespace NDEngine.General
{
    public abstract class DiscoveryNode : ViewModelBase
    {
        protected static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Statistics

        string _errors;
        public string Errors
        {
            get { return _errors; }
            set
            {
                if (_errors != value)
                {
                    _errors = value;
                    RaisePropertyChanged("Errors");
                }
            }
        }

        /// <summary>
        /// Appends a line to Errors, adding a newline only when text is already there: Errors "a"
        /// plus "b" gives "a", newline, "b", while a null or empty Errors plus "b" gives just "b".
        /// </summary>
        public void AddError(string err)
        {
            Errors = Errors + ((!string.IsNullOrEmpty(Errors)) ? System.Environment.NewLine : "") + err;
        }

        string _curStateName;
        public string CurStateName
        {
            get { return _curStateName; }
            set
            {
                if (_curStateName != value)
                {
                    _curStateName = value;
                    RaisePropertyChanged("CurStateName");
                }
            }
        }

        /// <summary>
        /// Maps a state name to the result it ended with and the run id it ended in; each state
        /// name keeps only its latest entry.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, Tuple<AsyncResult.ResultValue, int>> StateDictionary { get; set; }

        State _curState;
        [XmlIgnore]
        [Browsable(false)]
        public State CurState
        {
            get { return _curState; }
            set
            {
                if (_curState != value)
                {
                    _curState = value;
                    RaisePropertyChanged("CurState");
                }
            }
        }

        Stopwatch _sw;

        public long GetElapsedMS()
        {
            return 0;
        }

        /// <summary>
        /// With Conditional("DEBUG"), calls to this method and to StopStopwatch are dropped from
        /// builds where DEBUG is not defined.
        /// </summary>
        [Conditional("DEBUG")]
        public void StartStopwatch()
        {
            _sw = new Stopwatch();
            _sw.Start();
        }

        [Conditional("DEBUG")]
        public void StopStopwatch()
        {
            if (_sw != null) _sw.Stop();
        }

        /// <summary>
        /// Overwrites any earlier entry for the current state, tagging it with the current run id;
        /// the dictionary is created lazily on the first call.
        /// </summary>
        public void SetCompletionState(AsyncResult.ResultValue completeStatus)
        {
            var stateName = CurState.Name;
            if (StateDictionary == null)
            {
                StateDictionary = new Dictionary<string, Tuple<AsyncResult.ResultValue, int>>();
            }
            StateDictionary[stateName] = new Tuple<AsyncResult.ResultValue, int>(completeStatus, DiscoveryManager.Inst.CurrentRunId);
        }

        /// <summary>
        /// True when any state succeeded in the given run, whatever its name.
        /// </summary>
        public bool HasSuccessState(int runId)
        {
            if (StateDictionary == null) return false;
            return StateDictionary.Any(cur => cur.Value.Item1 == AsyncResult.ResultValue.Success && cur.Value.Item2 == runId);
        }

        /// <summary>
        /// Requires both Success and the current run id; a success from an earlier run returns
        /// false.
        /// </summary>
        public bool IsStateCompletedSuccessfully(State state)
        {
            if (state == null) return false;
            return (StateDictionary != null) && StateDictionary.ContainsKey(state.Name) && (StateDictionary[state.Name].Item1 == AsyncResult.ResultValue.Success) && (StateDictionary[state.Name].Item2 == DiscoveryManager.Inst.CurrentRunId);
        }

        /// <summary>
        /// Unlike the other queries, this checks neither the result nor the run id, so an entry
        /// from any earlier run counts.
        /// </summary>
        public bool IsStateCompleted(State state)
        {
            return (StateDictionary != null) && StateDictionary.ContainsKey(state.Name);
        }

        public bool IsStateCompletedWithStatus(State state, AsyncResult.ResultValue status)
        {
            return (StateDictionary != null) && StateDictionary.ContainsKey(state.Name) && (StateDictionary[state.Name].Item1 == status) && (StateDictionary[state.Name].Item2 == DiscoveryManager.Inst.CurrentRunId);
        }

        #endregion

        public abstract string KeyForLog { get; }
        public abstract DiscoveryManager.DiscoveryProgressAreaType ProgressAreaType { get; }

        /// <summary>
        /// Reports through the manager's progress event, tagging the message with this node's
        /// KeyForLog and ProgressAreaType; if the manager or the event is null, nothing is sent.
        /// </summary>
        public virtual void HandleFailedSNMPResult(AsyncResult asyncResult)
        {
            DiscoveryManager.Inst?.ProgressMessageEvent?.Invoke($"SNMP Value response Failed. <Result = {asyncResult.Result}> <Description = {asyncResult.Description}", KeyForLog, DiscoveryManager.DiscoveryProgressMessageType.Error, ProgressAreaType, DiscoveryManager.DiscoveryProgressProtocolType.SNMP);
        }

        public DiscoveryConfiguration DiscoveryConfiguration => DiscoveryManager.Inst?.DiscoveryConfig;
    }
}

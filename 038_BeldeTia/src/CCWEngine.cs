/*
 * Runs a blocking service call on a background task while the calling thread polls every 200 ms,
 * reports progress through a callback, and aborts the channel when the callback asks.
 * ProgressInvoker handles one request, ProgressInvokerEx also carries a message header in and out
 * by reference, and MultyProgressInvoker runs a collection of requests through a queue that caps
 * how many run at once. In each, the worker and the poller share volatile fields for the
 * completion flag, the result and the error. The static Invoke methods create a fresh instance,
 * run it and hand the error back through an out or ref parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Collections;
using System.Diagnostics;
using System.Xml.Serialization;
using BeldeTia.Services;
using BeldeTia.Helpers;
using BeldeTia.Contract;
using System.Security.Cryptography.X509Certificates;

namespace BeldeTia
{
	public class ProgressInvoker<TChannel, TRequest, TResult> where TChannel : class where TRequest : class where TResult : class
	{
		public ProgressCallbackMethod ProgressCallBack { get; set; }
		public ClientBase<TChannel> Channel { get; set; }
		public IOperationLogger Logger { get; set; }
		 
		/// <summary>
		/// Set true by InvokeInstance before the worker starts and set false in the worker's
		/// finally block, so the polling loop ends whether the call returned or threw.
		/// </summary>
		private volatile bool _notSignaled = false;
		private volatile TResult _res;
		private volatile CommunicationError _communicationError;

		private void ParseExeption(Exception e, CommunicationError err)
		{
			e.ParseExeption( err );
		}

		private void InvokeBody(TRequest request, Func<TRequest, TResult> function)
		{
			// Clears the result first, so a call that throws leaves _res null.
			this._res = default(TResult);
			
			try
			{
				_res = function.Invoke(request);
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.StackTrace);

				if (Logger != null)
				{
					Logger.WriteOperationMessage(new LogInfo()
						{
							Direction = "Exception",
							Operation = "Invoke",
							Text = e.ToString()
						}, EventLogEntryType.Error);
				}

				// The exception is turned into a CommunicationError through the ParseExeption
				// extension on Exception, and the caller reads it after the polling loop ends.
				CommunicationError err = new CommunicationError();
				ParseExeption(e, err);
				_communicationError = err;
			}
			finally
			{
				_notSignaled = false;
			}
		}

		public static TResult Invoke( IOperationLogger logger, ProgressCallbackMethod progressCallBack, ClientBase<TChannel> channel, TRequest request, Func<TRequest, TResult> function, out CommunicationError err)
		{
			err = null;

			// With no callback there is nothing to poll, so the function runs on the calling
			// thread and any exception reaches the caller instead of being turned into err.
			if (progressCallBack == null)
				return function(request);

			ProgressInvoker<TChannel, TRequest, TResult> invokeProgress = new ProgressInvoker<TChannel, TRequest, TResult>();

			invokeProgress.ProgressCallBack = progressCallBack;
			invokeProgress.Channel = channel;
			invokeProgress.Logger = logger;

			TResult res = invokeProgress.InvokeInstance(request, function);

			// The error moves out of the instance into err and stays null when the call completed
			// normally.
			err = invokeProgress._communicationError;
			invokeProgress._communicationError = null;

			return res;
		}

		public TResult InvokeInstance( TRequest request, Func<TRequest, TResult> function)
		{
			_notSignaled = true;
			// Channel must be set before this call, because its endpoint host is read for the
			// progress text.
			string info = string.Format( "Sending request to {0}...", Channel.Endpoint.Address.Uri.Host );

			System.Threading.Tasks.Task.Factory.StartNew( () =>
			{
				InvokeBody( request, function );
			} );
			
			// Each pass sleeps 200 ms and then calls the callback, so a call lasting one second
			// triggers about five callbacks. After an abort request the loop still waits for the
			// worker to clear _notSignaled, and each later pass that sets the flag aborts again.
			while(_notSignaled)
			{
				System.Threading.Thread.Sleep(200);
				bool abortingFlag = false;
				ProgressCallBack(info, ref abortingFlag);

				if (abortingFlag == true)
				{
					Channel.Abort();
				}
			}

			return _res;
		}
	}

	public class ProgressInvokerEx<TChannel, TMessaging, TRequest, TResult>
		where TChannel : class
		where TMessaging : class
		where TRequest : class
		where TResult : class
	{
		#region Delegate
		/// <summary>
		/// The callee may replace the header through the ref parameter, and that is how the updated
		/// header reaches the caller.
		/// </summary>
		public delegate TResult InvokeMethod(ref TMessaging msg, TRequest rq);
		#endregion

		#region Methods

		public static TResult Invoke(IOperationLogger logger, ProgressCallbackMethod progressCallBack, ClientBase<TChannel> channel, ref TMessaging msg, TRequest request, InvokeMethod function, ref CommunicationError err)
		{
			err = null;

			// Unlike ProgressInvoker, the direct path catches the exception, logs it, returns it
			// through err and gives a null result.
			if ( progressCallBack == null )
			{
				try
				{
					return function( ref msg, request );
				}
				catch( Exception e )
				{
					err = HandleError( e, logger );
					return default( TResult );
				}
			}

			ProgressInvokerEx<TChannel, TMessaging, TRequest, TResult> invokeProgress = new ProgressInvokerEx<TChannel, TMessaging, TRequest, TResult>();
			invokeProgress.ProgressCallBack = progressCallBack;
			invokeProgress.Channel = channel;
			invokeProgress.Logger = logger;

			// msg is passed by ref; InvokeInstance copies the updated header kept by the worker in
			// _msg back into msg.
			TResult res = invokeProgress.InvokeInstance( ref msg, request, function );

			err = invokeProgress._communicationError;
			invokeProgress._communicationError = null;

			return res;
		}

		/// <summary>
		/// Used by both the direct path and the worker: traces the stack, logs the exception as an
		/// error when a logger is given, and fills a new CommunicationError.
		/// </summary>
		private static CommunicationError HandleError( Exception e, IOperationLogger logger )
		{
			Trace.WriteLine( e.StackTrace );

			if ( logger != null )
			{
				logger.WriteOperationMessage( new LogInfo()
				{
					Direction = "Exception",
					Operation = "Invoke",
					Text = e.ToString()
				}, EventLogEntryType.Error );
			}

			CommunicationError err = new CommunicationError();
			ParseExeption( e, err );

			return err;
		}

		private static void ParseExeption(Exception e, CommunicationError err)
		{
			e.ParseExeption( err );
		}

		private void InvokeBody(TRequest request, InvokeMethod function)
		{
			_res = default(TResult);
			// The worker takes its own copy of the header and clears _msg, so _msg holds a header
			// again only after a normal return.
			TMessaging msg = _msg;
			_msg = default(TMessaging);

			try
			{
				_res = function(ref msg, request);
				_msg = msg;
			}
			catch (Exception e)
			{
				CommunicationError err = HandleError( e, Logger );
				_communicationError = err;
			}
			finally
			{
				_notSignaled = false;
			}
		}

		public TResult InvokeInstance(ref TMessaging msg, TRequest request, InvokeMethod function)
		{
			_notSignaled = true;

			// _msg must be set before the task starts, because InvokeBody reads it first.
			_msg = msg;

			string info = string.Format("Sending request to {0}...", Channel.Endpoint.Address.Uri.Host);

			System.Threading.Tasks.Task.Factory.StartNew(() =>
				{
					InvokeBody(request, function);
				}
			);

			while (_notSignaled)
			{
				System.Threading.Thread.Sleep(200);
				bool abortingFlag = false;
				ProgressCallBack(info, ref abortingFlag);

				if (abortingFlag == true)
				{
					Channel.Abort();
				}
			}

			// On failure the caller's header keeps the value it was passed with, because the
			// worker left _msg cleared.
			if (_communicationError == null)
				msg = _msg;

			return _res;
		}
		#endregion

		#region Properties
		public ProgressCallbackMethod ProgressCallBack { get; set; }
		public ClientBase<TChannel> Channel { get; set; }
		public IOperationLogger Logger { get; set; }
		#endregion

		#region Private members
		private volatile bool _notSignaled = false;
		private volatile TResult _res;
		private volatile TMessaging _msg;
		private volatile CommunicationError _communicationError;
		#endregion
	}

	/// <summary>
	/// One request to send, the function that sends it, and the channel to abort if the user
	/// cancels.
	/// </summary>
	public class ProgressInvokerUnit<TChannel, TRequest, TResult> where TChannel : class where TRequest : class where TResult : class
	{
		public Func<TRequest, TResult> Function;
		public ClientBase<TChannel> Channel { get; set; }
		public TRequest Request { get; set; }
	}

	public class MultyProgressInvoker<TChannel, TRequest, TResult> where TChannel : class where TRequest : class where TResult : class
	{
		#region Nested types
		private class TaskUnit
		{
			internal System.Threading.Tasks.Task Task { get; set; }
			internal ProgressInvokerUnit<TChannel, TRequest, TResult> ProgressInvokerUnit { get; set; }
		}

		/// <summary>
		/// Keeps units in a queued list and a running list. Every use after the tasks start happens
		/// under a lock on the instance, because workers remove running units concurrently.
		/// </summary>
		private class TaskUnitCompond
		{
			private LinkedList<TaskUnit> _RunningUnits = new LinkedList<TaskUnit>();
			private LinkedList<TaskUnit> _QueuedUnits = new LinkedList<TaskUnit>();
			private readonly int _countLimit = 5;

			public bool IsEmpty()
			{
				return _RunningUnits.Count == 0 && _QueuedUnits.Count == 0;
			}

			public LinkedList<TaskUnit> PopRequests()
			{
				LinkedList<TaskUnit> started = new LinkedList<TaskUnit>();

				// The loop keeps moving units while at most five are running, so it stops once six
				// run. With ten queued and none running, six start and four stay queued.
				while (_RunningUnits.Count <= _countLimit)
				{
					if (_QueuedUnits.Count == 0)
						break;

					TaskUnit unit = _QueuedUnits.First.Value;
					_QueuedUnits.RemoveFirst();
					_RunningUnits.AddLast(unit);
					started.AddLast(unit);
				}

				return started;
			}

			public void AddUnit(TaskUnit unit)
			{
				_QueuedUnits.AddLast(unit);
			}

			public void DropRunningUnit(TaskUnit unit)
			{
				if (_RunningUnits.Contains(unit))
					_RunningUnits.Remove(unit);
			}

			/// <summary>
			/// On abort, queued units are dropped without starting, and a copy of the running list
			/// is returned so their channels can be aborted outside the lock.
			/// </summary>
			public LinkedList<TaskUnit> GetRunningRequestsAndClearQueuedList()
			{
				LinkedList<TaskUnit> running = new LinkedList<TaskUnit>(_RunningUnits);
				_QueuedUnits.Clear();
				return running;
			}
		}
		#endregion

		#region Properties
		public ProgressCallbackMethod ProgressCallBack { get; set; }
		#endregion

		#region Private members
		private volatile int _numOfRunningInstances;
		private volatile CommunicationError _communicationError;
		/// <summary>
		/// Results are keyed by request object, and the dictionary itself is the lock for worker
		/// writes.
		/// </summary>
		private volatile Dictionary<TRequest, TResult> _res = new Dictionary<TRequest, TResult>();
		private volatile TaskUnitCompond _TaskUnits = new TaskUnitCompond();
		#endregion

		#region Methods
		/// <summary>
		/// Aborting a channel surfaces as CommunicationObjectAbortedException, which is reported as
		/// a cancellation rather than as a message.
		/// </summary>
		private static void ParseExeption(Exception e, CommunicationError err)
		{
			if (e is CommunicationObjectAbortedException)
			{
				err.HasBeenCanceled = true;
				return;
			}

			err.ErrMsg = e.Message;
		}

		private void InvokeBody(TaskUnit taskUnit)
		{
			try
			{
				TResult result = taskUnit.ProgressInvokerUnit.Function.Invoke(taskUnit.ProgressInvokerUnit.Request);

				lock (_res)
				{
					// Only the first result for a request is kept, so two units sharing one
					// request object give one entry.
					if (!_res.ContainsKey(taskUnit.ProgressInvokerUnit.Request))
						_res[taskUnit.ProgressInvokerUnit.Request] = result;
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.StackTrace);

				CommunicationError err = new CommunicationError();
				ParseExeption(e, err);

				// Only the first error is kept; later failures are only traced.
				if (_communicationError == null)
					_communicationError = err;
			}
			finally
			{
				// Removing the unit frees a slot for PopRequests and lets the loop see the
				// compound as empty once all units finish.
				lock (_TaskUnits)
				{
					_TaskUnits.DropRunningUnit(taskUnit);
				}
			}
		}

		public static Dictionary<TRequest, TResult> Invoke(ProgressCallbackMethod progressCallBack, ICollection<ProgressInvokerUnit<TChannel, TRequest, TResult>> reqCollection, out CommunicationError err)
		{
			err = null;

			// A null or empty collection returns null with err null, and the callback is never
			// called.
			if (reqCollection == null)
				return null;

			if (reqCollection.Count == 0)
				return null;

			MultyProgressInvoker<TChannel, TRequest, TResult> invokeProgress = new MultyProgressInvoker<TChannel, TRequest, TResult>();
			invokeProgress.ProgressCallBack = progressCallBack;

			invokeProgress.InvokeInstance(reqCollection);

			err = invokeProgress._communicationError;
			invokeProgress._communicationError = null;

			// Holds only the results that arrived, so after an abort or a failure it can have
			// fewer entries than there were requests.
			return invokeProgress._res;
		}

		public void InvokeInstance(ICollection<ProgressInvokerUnit<TChannel, TRequest, TResult>> reqCollection)
		{
			_numOfRunningInstances = 1;
			string info = "Sending requests to " + reqCollection.ElementAt(0).Channel.Endpoint.Address.Uri.Host + "...";
			_numOfRunningInstances = reqCollection.Count;

			bool aborting = false;

			foreach (ProgressInvokerUnit<TChannel, TRequest, TResult> unit in reqCollection)
			{
				TaskUnit newTaskUnit = new TaskUnit() { ProgressInvokerUnit = unit };
				// Tasks are created here but not started; PopRequests decides when each one
				// starts.
				newTaskUnit.Task = new System.Threading.Tasks.Task(() =>
				{
					InvokeBody(newTaskUnit);
				});

				_TaskUnits.AddUnit(newTaskUnit);
			}

			// Each pass ends the loop once nothing is queued or running. Otherwise it starts what
			// the limit allows, sleeps 200 ms and polls the optional callback.
			while (true)
			{
				bool isEmpty = true;

				lock (_TaskUnits)
				{
					isEmpty = _TaskUnits.IsEmpty();
				}

				if (isEmpty)
					break;

				LinkedList<TaskUnit> toStart = null;

				lock (_TaskUnits)
				{
					toStart = _TaskUnits.PopRequests();
				}

				if (toStart == null)
					break;

				foreach (TaskUnit unit in toStart)
				{
					unit.Task.Start();
				}

				System.Threading.Thread.Sleep(200);
				bool abortingFlag = false;

				if (ProgressCallBack != null)
				{
					ProgressCallBack(info, ref abortingFlag);

					// The aborting flag makes cancellation run once; later abort requests only
					// wait for the running units to finish.
					if (abortingFlag && !aborting)
					{
						aborting = true;
						info = "Aborting request...";

						// Cancellation is recorded only if no worker has stored an error yet.
						CommunicationError err = new CommunicationError() { HasBeenCanceled = true };
						if (_communicationError == null)
							_communicationError = err;

						LinkedList<TaskUnit> running = null;

						lock (_TaskUnits)
						{
							running = _TaskUnits.GetRunningRequestsAndClearQueuedList();
						}

						foreach (TaskUnit unit in running)
						{
							// A failing abort on one channel is traced, so the remaining channels
							// are still aborted.
							try
							{
								unit.ProgressInvokerUnit.Channel.Abort();
							}
							catch (Exception e)
							{
								Trace.WriteLine(e.StackTrace);
							}
						}
					}
				}
			}
		}
		#endregion
	}
}

/*
 * Lets native code ping hosts through the .NET Ping class, with results reported back through a
 * native callback that InitCallback turns into a delegate. SendPingAsync creates one Ping per
 * request id, records it in a shared id-to-Ping map under a lock, and starts the send. The
 * completion handler removes that map entry, reports address, id and success through the callback,
 * and disposes the Ping. CancelPingRequest takes the entry out of the map and cancels it. SendPing
 * is a blocking variant that reports reachability as "1" or "0" text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace TalveNix
{
	public class PingWrapper
	{
		// Delegate type used as the native ping reply callback
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		private delegate void OnPingReply(string address, int reqId, [MarshalAs(UnmanagedType.U1)] bool success);

		// Instantiate a Delegate of Type OnPingReply
		private static OnPingReply m_onPingReply;
		/// <summary>
		/// Holds each in-flight Ping by request id; it is created by Init on the first async send
		/// and is accessed under m_syncObj.
		/// </summary>
		private static Dictionary<int, Ping> m_pingClientsMap;
		private static object m_syncObj;

		/// <summary>
		/// A zero pointer is ignored, so any delegate stored earlier stays in place.
		/// </summary>
		public static void InitCallback(IntPtr onPingReply)
		{
			// Call delegate only if its not NULL;
			if (onPingReply != IntPtr.Zero)
			{
				// Kept in a static field so the completion handler can invoke it long after this
				// call returns.
				m_onPingReply = (OnPingReply)Marshal.GetDelegateForFunctionPointer(onPingReply, typeof(OnPingReply));
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool SendPingAsync(string addr, int reqId, int timeout, ref string retErr)
		{
			Ping pingClient = null;
			bool retVal = true;
			try
			{
				pingClient = new Ping();
				pingClient.PingCompleted += new PingCompletedEventHandler(pingClient_PingCompleted);

				if (m_pingClientsMap == null)
				{
					Init();
				}
				System.Threading.Monitor.Enter(m_syncObj);
				// With a duplicate reqId the first Ping stays mapped, but the new Ping still
				// sends; whichever completes first removes the entry for that id.
				if (!m_pingClientsMap.ContainsKey(reqId))
				{
					m_pingClientsMap.Add(reqId, pingClient);
				}
				System.Threading.Monitor.Exit(m_syncObj);

				// reqId travels as the user state, which is how pingClient_PingCompleted recovers
				// it from e.UserState.
				pingClient.SendAsync(addr, timeout, reqId);

			}
			catch (Exception ex)
			{
				retErr = ex.Message;
				pingClient.Dispose();
				retVal = false;
			}
			return retVal;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool CancelPingRequest(int reqId)
		{
			bool retVal = true;
			Ping pingClient = null;
			System.Threading.Monitor.Enter(m_syncObj);
			try
			{
				// Returns false for an unknown id or one whose completion has already removed it.
				// Removing the entry before SendAsyncCancel leaves the handler's own Remove with
				// nothing to find.
				if (m_pingClientsMap.TryGetValue(reqId, out pingClient) && (pingClient != null))
				{
					m_pingClientsMap.Remove(reqId);
					pingClient.SendAsyncCancel();
				}
				else
				{
					retVal = false;
				}
			}
			catch (Exception)
			{
				retVal = false;
			}
			System.Threading.Monitor.Exit(m_syncObj);
			return retVal;
		}

		private static void pingClient_PingCompleted(object sender, PingCompletedEventArgs e)
		{
			Exception lastException = null;
			string ipAddress = null;
			try
			{
				int reqId = (int)e.UserState;

				System.Threading.Monitor.Enter(m_syncObj);
				// Remove returns false when CancelPingRequest has already taken this entry.
				if (m_pingClientsMap.Remove(reqId))
				{
					Trace.WriteLine("pingClient_PingCompleted: <" + reqId + "> removed from m_pingClientsMap");
				}
				System.Threading.Monitor.Exit(m_syncObj);

				if (e.Error != null)
				{
					Trace.WriteLine("Ping error: " + (e.Error.InnerException != null ? e.Error.InnerException.Message : e.Error.Message));
					// An error is reported with an empty address and success false.
					m_onPingReply(string.Empty, reqId, false);
				}
				else
				{
					// A cancelled request gets no callback, so native code hears nothing further
					// for that id.
					if (!e.Cancelled)
					{
						bool success = false;
						ipAddress = e.Reply.Address.ToString();
						if (e.Reply.Status == IPStatus.Success)
						{
							success = true;
						}
						m_onPingReply(ipAddress, reqId, success);
					}
				}

				((Ping)sender).Dispose();
			}
			catch (Exception ex)
			{
				lastException = ex;
				Trace.WriteLine("SendAsync Failed. Exception details: " + lastException.Message);
			}

		}

		private static string GetStatusString(IPStatus status)
		{
			string statusStr;
			switch (status)
			{
			case IPStatus.DestinationHostUnreachable:
				statusStr = "Destination host unreachable.";
				break;
			case IPStatus.DestinationNetworkUnreachable:
				statusStr = "Destination network unreachable.";
				break;
			case IPStatus.DestinationPortUnreachable:
				statusStr = "Destination port unreachable.";
				break;
			case IPStatus.DestinationProtocolUnreachable:
				statusStr = "Destination protocol unreachable.";
				break;
			case IPStatus.PacketTooBig:
				statusStr = "Packet too big.";
				break;
			case IPStatus.ParameterProblem:
				statusStr = "Parameter problem.";
				break;
			case IPStatus.SourceQuench:
				statusStr = "Source quench.";
				break;
			case IPStatus.Success:
				statusStr = "Success.";
				break;
			case IPStatus.TimedOut:
				statusStr = "Timed out.";
				break;
			case IPStatus.TtlExpired:
				statusStr = "TTL expired.";
				break;
			default:
				statusStr = "Ping failed.";
				break;
			}
			return statusStr;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool SendPing(string addr, int ttl, int timeout, ref string retVal)
		{
			Ping ping = null;
			string dataString = null;
			PingOptions options = null;
			PingReply reply = null;

			ping = new Ping();
			//Encode Data string
			dataString = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
			// The true argument sets the don't-fragment flag.
			options = new PingOptions(ttl, true);
			// Sends the 32-character string as a 32-byte ASCII payload.
			reply = ping.Send(addr, timeout, Encoding.ASCII.GetBytes(dataString), options);
			if (reply.Status == IPStatus.Success)
			{
				retVal = "1";
			}
			else
			{
				retVal = "0";
			}
			// The result is true whenever Send returns, whatever the reply status; reachability is
			// carried only in retVal.
			return true;
		}

		/// <summary>
		/// Creates the map and its lock object together, so both exist once m_pingClientsMap is
		/// non-null.
		/// </summary>
		private static void Init()
		{
			m_pingClientsMap = new Dictionary<int, Ping>();
			m_syncObj = new object();
		}
	}
}

/*
 * Sends one POST through HttpWebRequest as described by an IWebConnectionInput and collects the
 * body or the exception into an IWebConnectionOutput. Proceed creates a fresh instance and starts
 * the request on a task. It then blocks the calling thread, polling every 200 ms and invoking the
 * progress callback, which may set its ref flag to stop waiting. SetHeaders maps the raw header
 * text onto the request before the method, credentials, proxy, timeout and body length are set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using JalreTix;
using JalreTix.interfaces;

using ProxySettingHelper.Utils;

namespace ProxySettingHelper
{
	class WebConnection
	{
		static ILogger _log = ElterixLogger.Instance.DefaultLogger;

		IWebConnectionInput _input = null;
		IWebConnectionOutput _output = null;
		CancellationTokenSource _cancallationTolken = new CancellationTokenSource();
		public WebConnection()
		{
			_output = new WebConnectionOutput();
		}
		/// <summary>
		/// Always returns an output object, so callers check Error. Data is null both for failures
		/// and for empty bodies. A null callback means waiting until the request finishes.
		/// </summary>
		public static IWebConnectionOutput Proceed (IWebConnectionInput input, ProgressCallbackMethod callbackMethod)
		{
			WebConnection webConnection = new WebConnection() { _input = input };
			webConnection.InvokeRequest (callbackMethod);
			return webConnection._output;  
		}

		/// <summary>
		/// Splits the header text on CR and LF, skips blank pieces and cuts each line at its first
		/// colon, so lines without a name are dropped. Keys compare case-insensitively, so a
		/// repeated header name makes Add throw, and InvokeHttpRequest records that as the output
		/// Error. Example: "Content-Type: application/json\r\nX-Id: 7" sets ContentType and adds
		/// X-Id.
		/// </summary>
		private void SetHeaders(HttpWebRequest request)
		{
			Dictionary<string, string> hlist = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

			if (!string.IsNullOrEmpty(_input.Header))
			{
				string[] hs = _input.Header.Split('\r', '\n');

				foreach (string t in hs)
				{
					string h = t.Trim();
					if (!string.IsNullOrEmpty(h))
					{
						int index = h.IndexOf(":");
						if (index > 0)
						{
							string key = h.Substring(0, index);
							string value = h.Substring(index + 1);
							value = value.Trim();
							// This check is case-sensitive. A "host" line gets through here and is
							// removed by the case-insensitive lookup below.
							if (key != "Host")
							{
								hlist.Add(key, value);
							}
						}
					}
				}
			}

			string pn = "Content-Type";
			if (hlist.ContainsKey (pn)) {
				request.ContentType = hlist[pn];
				hlist.Remove (pn);
			}

			pn = "Content-Length";
			if (hlist.ContainsKey(pn))
			{
				// Handle in code by assigning "_input.Data.Length" instead of here
				// Because this will alwayse yield error for none-ascii data - like Chinese
				hlist.Remove(pn);
			}
			
			pn = "User-Agent";
			if (hlist.ContainsKey(pn))
			{
				request.UserAgent = hlist[pn];
				hlist.Remove(pn);
			}

			pn = "Host";
			if (hlist.ContainsKey(pn)) {
				hlist.Remove (pn);
			}

			// Accept and Referer go through their own properties. Any other restricted header is
			// dropped silently, because adding it to Headers would throw.
			foreach (var h in hlist) {
				if (string.Equals(h.Key, "Accept", StringComparison.OrdinalIgnoreCase))
					request.Accept = h.Value;
				else if (string.Equals(h.Key, "Referer", StringComparison.OrdinalIgnoreCase))
					request.Referer = h.Value;
				else if (!WebHeaderCollection.IsRestricted(h.Key))
					request.Headers.Add(h.Key, h.Value);
			}
		}
		private void InvokeHttpRequest()
		{
			string result = String.Empty;
			try
			{
				HttpWebRequest request = WebRequest.Create(_input.Url) as HttpWebRequest;
                if (request == null)
				{
					_log.WriteError("Create httpRequest Failed", "ProxySettingHelper", nameof(WebConnection), nameof(InvokeHttpRequest));
					return;
				}

				SetHeaders(request);

				request.Method = "POST";
				request.Credentials = _input.Credentials;
				request.Proxy = _input.Proxy;
				request.Timeout = _input.Timeout;

				// ContentLength counts UTF-8 bytes, not characters: "é" is one character but two
				// bytes.
				var bytes = System.Text.Encoding.UTF8.GetBytes(_input.Data);
                request.ContentLength = bytes.Length;

				try
				{
					using (var reqStream = request.GetRequestStream())
					{
						reqStream.Write(bytes, 0, bytes.Length);
						reqStream.Close();
					}
				}
				catch (Exception)
				{
					throw;
				}

				// GetResponse throws WebException for error status codes and timeouts, so those
				// cases end in the catch with Error set and Data null.
				using (var response = request.GetResponse() as HttpWebResponse)
				{
					if (request.HaveResponse) {
						if (response == null) {
							_log.WriteDebug ("HttpWebResponse is null", "ProxySettingHelper", nameof(WebConnection), nameof(InvokeHttpRequest));
							return;
						}
						var stream = response.GetResponseStream ();

						using (StreamReader reader = new StreamReader (stream)) {
							result = reader.ReadToEnd ();
						}
					}
				}
			}
			catch (Exception ex)
			{
				_output.Error = ex;
				_log.WriteError (this, ex);
			}
			finally
			{
				// Runs on every path and maps an empty body to null.
				_output.Data = !string.IsNullOrEmpty(result) ? result : null;
			}
		}
        
		void InvokeRequest()
		{
			InvokeRequest (null);
		}
		/// <summary>
		/// Cancelling the token only keeps a task that has not started from running. Once
		/// InvokeHttpRequest is running it is not stopped, so after a cancel this method returns
		/// while the request may still complete and write into the output.
		/// </summary>
		void InvokeRequest(ProgressCallbackMethod callback)
		{
			if (_cancallationTolken.IsCancellationRequested) {
				_cancallationTolken.Dispose ();
				_cancallationTolken = new CancellationTokenSource ();
			}
			
			string progressMsg = "Please wait...\n\nSending request";

			if (_input != null) {
				try {
					Uri uri = new Uri (_input.Url);
					progressMsg = string.Format (progressMsg + " to: {0}...", uri.Host);
				}
				catch (Exception ex) {
					_log.WriteWarning("WebConnectio.InvokeRequest() could not parse input url\n" +
						ex.ToString ());
				}
			}
			bool canceled = false;
			Task task = Task.Factory.StartNew (()=>InvokeHttpRequest(), _cancallationTolken.Token);
			
			// Sleeps before each check. The callback therefore runs once after every 200 ms sleep,
			// including once more when the task finishes during a sleep.
			while (!canceled  && !task.IsCompleted) {
				Thread.Sleep (200);
				if (callback !=null)
				{
				 callback (progressMsg, ref canceled);
				}

				if (canceled) {
					_cancallationTolken.Cancel ();
				}
			}

		}

	}
}

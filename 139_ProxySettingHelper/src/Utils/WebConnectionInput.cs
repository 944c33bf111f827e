/*
 * Carries one request for WebConnection: the target URL, body text sent as UTF-8 in a POST, raw
 * header text, server credentials, proxy, and a timeout in milliseconds. Only the constructor sets
 * these values and nothing checks them here, so a null Data or malformed Url fails later and ends
 * up in the output's Error.
 */
using System.Net;

namespace ProxySettingHelper.Utils
{
	interface IWebConnectionInput
	{
		string Url { get; }

		string Data { get; }

		string Header { get; }

		NetworkCredential Credentials { get; }

		IWebProxy Proxy { get; }

		int Timeout { get; }
	}

	class WebConnectionInput : IWebConnectionInput
	{
		public string Url 
		{
			get;
			private set;
		}

		public string Data 
		{
			get;
			private set;
		}

		public string Header 
		{
			get;
			private set;
		}

		public NetworkCredential Credentials
		{
			get;
			private set;
		}

		public IWebProxy Proxy
		{
			get;
			private set;
		}

		public int Timeout 
		{
			get;
			private set;
		}

		public WebConnectionInput(string url, string postDate, string header,
			NetworkCredential credentials, IWebProxy proxy, int timeOut)
		{
			this.Url = url;
			this.Data = postDate;
			this.Header = header;
			this.Credentials = credentials;
			this.Proxy = proxy;
			this.Timeout = timeOut;
		}
	}
}

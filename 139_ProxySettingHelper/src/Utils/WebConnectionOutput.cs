/*
 * Filled by WebConnection: Data holds the response body or null, and Error holds the exception
 * caught during the request.
 */
using System;

namespace ProxySettingHelper.Utils
{
	interface IWebConnectionOutput
	{
		string Data { get; set; }

		Exception Error { get; set; }
	}

	class WebConnectionOutput : IWebConnectionOutput
	{
		public string Data { get; set;}
		public Exception Error { get; set; }

		public WebConnectionOutput() { }
	}
}

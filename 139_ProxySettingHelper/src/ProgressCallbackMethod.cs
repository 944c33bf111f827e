/*
 * Declares the callback WebConnection polls with a progress message; setting the ref flag stops
 * the wait.
 */
namespace ProxySettingHelper
{
	public delegate void ProgressCallbackMethod (string progressMsg, ref bool isCanceled);
}

using System.Runtime.CompilerServices;
using java.lang;

namespace com.soldetro.licensing
{
	/// <summary>
	/// Provides a container for storing the results of a license check, along with any
	/// related information.
	/// </summary>
	public class TSLicenseCheckResult : java.lang.Object
	{
		/// <summary>
		/// Returns whether the license check was valid or not.
		/// </summary>
		public virtual bool isValid()
		{
			return valid;
		}

		/// <summary>
		/// Sets the check as valid (if true) or not (if false).
		/// </summary>
		public virtual void setValid(bool b)
		{
			valid = b;
		}

		/// <summary>
		/// Sets the (error) message for the license check.
		/// </summary>
		public virtual void setMessage(string str)
		{
			message = str;
		}

		/// <summary>
		/// Sets whether or not the check should be re-checked using the license server if it failed originally.
		/// </summary>
		public virtual void setCheckServerCopyIfFails(bool b)
		{
			checkServerCopyIfFails = b;
		}

		/// <summary>
		/// Returns the license check message.
		/// </summary>
		public virtual string getMessage()
		{
			return message;
		}

		/// <summary>
		/// Returns whether or not the license check should be re-checked using the license server if it failed originally.
		/// </summary>
		public virtual bool isCheckServerCopyIfFails()
		{
			return checkServerCopyIfFails;
		}

		public override string toString()
		{
			// Formats as validity, a colon, then the message, as in "false:" for a fresh result.
			return new StringBuilder().append(isValid()).append(":").append(getMessage()).toString();
		}

		/// <summary>
		/// Builds the error page query string used when a failed check redirects.
		/// </summary>
		public static string convertMessageToParameter(string str)
		{
			// Every space in the message becomes an underscore before the prefix is added; a null
			// message throws.
			return new StringBuilder().append(errorPageParameterPrefix).append(str.Replace(" ", "_")).toString();
		}

		/// <summary>
		/// A new result is invalid, with an empty message and no server recheck, until a check sets
		/// them.
		/// </summary>
		public TSLicenseCheckResult()
		{
			checkServerCopyIfFails = false;
			message = "";
			valid = false;
			checkServerCopyIfFails = false;
			message = "";
		}

		static TSLicenseCheckResult()
		{
			// The prefix ends with "errorMessage=", so the converted message becomes that
			// parameter's value.
			errorPageParameterPrefix = "TSLicenseErrorPage.jsp?errorMessage=";
		}

		/// <summary>
		/// Has no body; calling it only forces the static constructor to run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// Stores whether or not the license check was valid or not.
		/// </summary>
		private bool valid;
		/// <summary>
		/// Stores whether or not the check should be re-checked using the license server.
		/// </summary>
		private bool checkServerCopyIfFails;
		/// <summary>
		/// Stores the message about what happened.
		/// </summary>
		private string message;
		/// <summary>
		/// Stores the portion to use initially for the parameter url when you are redirecting when a license check fails.
		/// </summary>
		private static string errorPageParameterPrefix;
	}
}

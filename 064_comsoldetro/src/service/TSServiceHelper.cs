/*
 * Adapts the generic option lookup to one service: option descriptions come from the input
 * description of the held service name, and lookup failures are raised as TSServiceException.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.soldetro.service
{
	[SourceFile(null)]
	public class TSServiceHelper : com.soldetro.util.option.TSOptionHelper
	{
		private TSServiceName serviceName;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceHelper(TSServiceName serviceName)
		{
			this.serviceName = serviceName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override com.soldetro.util.option.TSOptionItemDescription getDescription(string name)
		{
			// Only the input description is searched. A null from getItem makes the base helpers
			// raise the not-specified error, and the base class casts any other result to
			// TSConstrainedOptionItemDescription.
			return this.serviceName.getServiceDescription().getInputDescription().getItem(name);
		}

		public virtual TSServiceName getServiceName()
		{
			return this.serviceName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void throwNotSpecifiedException(string name)
		{
			TSServiceException exception = new TSServiceException(new java.lang.StringBuilder().append("Option \"").append(name).append("\" not specified").toString());
			// The code comes from getNotSpecifiedErrorCode, whose base version returns 0; the
			// wrong-type exception below is thrown without setting any code.
			exception.setErrorCode(this.getNotSpecifiedErrorCode(name));
			throw exception;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void throwWrongTypeException(string name)
		{
			string message = new java.lang.StringBuilder().append("Option \"").append(name).append("\" has a wrong type").toString();
			throw new TSServiceException(message);
		}
	}

}

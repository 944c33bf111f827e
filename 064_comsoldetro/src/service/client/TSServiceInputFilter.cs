/*
 * Declares an abstract filter whose execute takes two TSServiceInputData objects; subclasses
 * supply the behaviour.
 */
namespace com.soldetro.service.client
{
	using System;

	[global::IKVM.Attributes.SourceFileAttribute(null)]
	public abstract class TSServiceInputFilter : global::java.lang.Object
	{

		public abstract  void execute(TSServiceInputData tssid1, TSServiceInputData tssid2);

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSServiceInputFilter()
		{
		}
	}
}

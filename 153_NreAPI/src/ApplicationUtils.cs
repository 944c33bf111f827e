/*
 * Static helpers that query the native module for rule-engine state, a vendor id and several
 * feature flags, passing each native answer straight back. The instance side only implements
 * IDisposable, and its Dispose does nothing except suppress finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace NreAPI
{
	public partial class ApplicationUtils : IDisposable
	{
		/// <summary>
		/// Returns 0 when no rule engine is available; otherwise returns the engine's
		/// exclude-vendor id.
		/// </summary>
		public static unsafe int GetExcludeVendorId()
		{
			NreRuleEngine* ruleEngine = (NreRuleEngine*)Module1.GetRuleEngine();
			if (ruleEngine == null)
			{
				return 0;
			}
			return Module1.GetExcludeVendorId(ruleEngine);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsMT()
		{
			// True when the native single-thread flag is 0, false for any other value.
			return ((Module1.GetSingleThreadFlag() == 0) ? 1 : 0) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsRuleEngineStarted()
		{
			return Module1.IsRuleEngineStarted();
		}

		public static int IsEnableAlignedLightLibLogic()
		{
			return Module1.IsEnableAlignedLightLibLogic();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool IsUseExtendedSpiltLogicInCCWSync()
		{
			return Module1.IsUseExtendedSpiltLogicInCCWSync();
		}

		internal ApplicationUtils()
		{
		}

		private void ReleaseManaged()
		{
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

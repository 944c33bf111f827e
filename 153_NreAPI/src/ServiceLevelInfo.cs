/*
 * Settable record of hardware and software service levels, service lengths and a referral reason,
 * plus two flags. The constructor starts every string empty, OverIndServiceLevel false and
 * ApplyForChildren true, so a fresh instance applies to children until that flag is cleared. The
 * boolean accessors are marshaled as one byte.
 */
using System.Runtime.InteropServices;

namespace NreAPI
{
	public class ServiceLevelInfo
	{
		protected string _HWServiceLevel;

		protected string _SWServiceLevel;

		protected string _ServiceLength;

		protected string _SwServiceLength;

		protected string _ReferralReason;

		protected bool _bOverIndServiceLevel;

		/// <summary>
		/// The only field that defaults to true, so callers that never set it still get the
		/// children-applying behavior.
		/// </summary>
		protected bool _bApplyForChildren;

		public string HwServiceLevel
		{
			get
			{
				return _HWServiceLevel;
			}
			set
			{
				_HWServiceLevel = value;
			}
		}

		public string SwServiceLevel
		{
			get
			{
				return _SWServiceLevel;
			}
			set
			{
				_SWServiceLevel = value;
			}
		}

		public string ServiceLength
		{
			get
			{
				return _ServiceLength;
			}
			set
			{
				_ServiceLength = value;
			}
		}

		public string SwServiceLength
		{
			get
			{
				return _SwServiceLength;
			}
			set
			{
				_SwServiceLength = value;
			}
		}

		public bool OverIndServiceLevel
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _bOverIndServiceLevel;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_bOverIndServiceLevel = value;
			}
		}

		public bool ApplyForChildren
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return _bApplyForChildren;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				_bApplyForChildren = value;
			}
		}

		public string ReferralReason
		{
			get
			{
				return _ReferralReason;
			}
			set
			{
				_ReferralReason = value;
			}
		}

		public ServiceLevelInfo()
		{
			_HWServiceLevel = string.Empty;
			_SWServiceLevel = string.Empty;
			_ServiceLength = string.Empty;
			_SwServiceLength = string.Empty;
			_ReferralReason = string.Empty;
			_bOverIndServiceLevel = false;
			_bApplyForChildren = true;
		}
	}
}

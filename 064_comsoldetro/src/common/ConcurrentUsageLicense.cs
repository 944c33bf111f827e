/*
 * Enforces a cap on distinct users active within a sliding time window. Each check first drops
 * records not seen for longer than the window. It then refreshes the caller's record, or adds a
 * new one if room remains. A null record means the cap is reached, and the check fails. Only a
 * central license server enforces this, and other servers always pass.
 */
using System.Runtime.CompilerServices;
using com.soldetro.licensing;
using com.soldetro.licensing.util;
using com.soldetro.util;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[Implements(new string[]
	{
		"com.soldetro.common.ILicenseChecker"
	})]
	[SourceFile(null)]
	public sealed class ConcurrentUsageLicense : Object, ILicenseChecker
	{
		[SourceFile(null)]
		[InnerClass(null, Modifiers.Private)]
		internal class UsageRecord : Object
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ConcurrentUsageLicense Owner;

			private TSNamedUserID user;

			/// <summary>
			/// Timestamp in milliseconds of this user's latest check, compared against the window.
			/// </summary>
			private long lastSeen;

			public UsageRecord(ConcurrentUsageLicense owner, TSNamedUserID user, long lastCheck) : base()
			{
				this.Owner = owner;
				this.user = user;
				this.lastSeen = lastCheck;
			}

			public virtual TSNamedUserID GetUser()
			{
				return user;
			}

			public virtual void SetLastSeen(long lastCheck)
			{
				lastSeen = lastCheck;
			}

			public virtual long GetLastSeenMillis()
			{
				return lastSeen;
			}
		}

		private List usages;

		private int maxUsers;

		private long windowMillis;

		public static long SharedTimestamp;

		public static int SharedCounter;

		public const string ConcurrentUsageErrorKey = "TSConcurrentUsageRestriction_ERROR";

		private UsageRecord FindOrRegisterUsage(TSNamedUserID user)
		{
			long num = java.lang.System.currentTimeMillis();
			Iterator iterator = usages.iterator();
			while (iterator.hasNext())
			{
				UsageRecord usageRecord = (UsageRecord)(object)iterator.next();
				// The comparison is strict: with a 60000 ms window, a record seen at 0 survives a
				// check at 60000 and is dropped at 60001.
				if (usageRecord.GetLastSeenMillis() < num - windowMillis)
				{
					iterator.remove();
				}
			}
			iterator = usages.iterator();
			while (iterator.hasNext())
			{
				UsageRecord usageRecord2 = (UsageRecord)(object)iterator.next();
				if (usageRecord2.GetUser().equals((object)user))
				{
					usageRecord2.SetLastSeen(num);
					return usageRecord2;
				}
			}
			UsageRecord usageRecord3 = null;
			// With maxUsers 2 and two live records, a third user gives 3 <= 2, which is false, so
			// nothing is added and null is returned; a user who already has a record returns
			// earlier.
			if (usages.size() + 1 <= this.GetMaxUsers())
			{
				usageRecord3 = new UsageRecord(this, user, num);
				usages.add(usageRecord3);
			}
			return usageRecord3;
		}

		public int GetMaxUsers()
		{
			return maxUsers;
		}

		public ConcurrentUsageLicense(int maxuser, long timeoutInMilliseconds)
		{
			usages = new LinkedList();
			maxUsers = maxuser;
			windowMillis = timeoutInMilliseconds;
		}

		public TSLicenseCheckResult CheckLicense(TSLicenseCheckData tslcd, TSLicenseServer tsls, bool flag)
		{
			TSLicenseCheckResult tSLicenseCheckResult = new TSLicenseCheckResult();
			if (tsls.isCentralServer())
			{
				// A non-null record, existing or new, means the user fits under the cap.
				int num = ((FindOrRegisterUsage(tslcd.getUser()) != null) ? 1 : 0);
				tSLicenseCheckResult.setValid(num != 0);
				if (num == 0)
				{
					// The failure message is looked up by the error key in the licensing resource
					// strings.
					string text = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSConcurrentUsageRestriction_ERROR");
					tSLicenseCheckResult.setMessage(text);
				}
			}
			else
			{
				tSLicenseCheckResult.setValid(true);
			}
			return tSLicenseCheckResult;
		}

		public long GetLicenseTime()
		{
			return windowMillis;
		}

		public int GetActiveUsageCount()
		{
			return usages.size();
		}

		public long GetWindowMillisValue()
		{
			return windowMillis;
		}

		public override string toString()
		{
			// For example, a window of 60000 and 5 users gives "60000 5Concurrent Usage".
			return new StringBuilder().append(windowMillis).append(" ").append(maxUsers).append("Concurrent Usage")
				.toString();
		}

		public string GetLicenseName()
		{
			return "concurrentUsage";
		}
	}
}

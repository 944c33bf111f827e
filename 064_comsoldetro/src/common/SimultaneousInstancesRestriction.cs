using System.Runtime.CompilerServices;
namespace com.soldetro.common
{
	using System;
	
	using IKVM.Attributes;
	
	using com.soldetro.licensing;
	using com.soldetro.licensing.util;
	using com.soldetro.util;
	
	[Implements(new System.String[]{"com.soldetro.common.ILicenseChecker"})]
	[SourceFile(null)]
	public sealed class SimultaneousInstancesRestriction:java.lang.Object, ILicenseChecker
	{
		// Maps each user to the set of instance ids that are currently counted. Each id's value is
		// parsed as a long start time.
		public static long DefaultLeaseValue;
		/// <summary> Maps users to sets of instance ids, whose values
		/// represent the time when the instances were started.
		/// </summary>
		private java.util.Map userInstances; // map of <user, set<TSInstanceID>>
		// instances taken out of a user's set because the maximum was exceeded;
		// at most 5 are kept, the oldest is dropped first
		private java.util.LinkedList closedInstances;
		private long expirationTime;
		// the maximum number of instances per user ever allowed
		private int maxInstances;
		public static long RestrictionCounter;
		public static java.lang.Integer SharedCount;
		public const System.String TooManyInstancesErrorKey = "TSSimultaneousInstancesPerUserRestriction_TOO_MANY_SIMULTANEOUS_INSTANCES_PER_USER_ERROR";
		
		/// <summary> Creates TSSimultaneousInstancesPerUserRestriction with given expiration time set.</summary>
		/// <param name="l"> expiration time.
		/// </param>
		/// <param name="i">the max number of simultaneous instances allowed for each user.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SimultaneousInstancesRestriction(long l, int i)
		{
			userInstances = new java.util.HashMap();
			this.closedInstances = new java.util.LinkedList();
			expirationTime = l;
			this.maxInstances = i;
		}
		
		/// <summary> Checks if license condition is met.</summary>
		/// <param name="tslcd">contains for keys a license server will use to check for
		/// the restriction.
		/// </param>
		/// <param name="tsls">license server fro which this method is being called.
		/// 
		/// </param>
		/// <returns> TSLicenseCheckResult containing results of checking license
		/// restriction.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public TSLicenseCheckResult CheckLicense(TSLicenseCheckData tslcd, TSLicenseServer tsls, bool b)
		{
			TSLicenseCheckResult tslcr = new TSLicenseCheckResult();
			tslcr.setValid(true);
			
			// Only the central server enforces the limit. Other servers always get a valid result.
			if (tsls.isCentralServer())
			{
				TSInstanceID tsiid = tslcd.getInstance();
				
				// An instance that was evicted earlier stays rejected while it remains in the
				// closed list.
				if (this.closedInstances.contains(tsiid))
				{
					System.String errorMessage = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(TooManyInstancesErrorKey);
					errorMessage = TSLicensingUtils.replace(errorMessage, "%MaximumSimultaneousInstances%", System.Convert.ToString(this.maxInstances));
					tslcr.setValid(false);
					tslcr.setMessage(errorMessage);
				}
				else
				{
					java.util.Set users = (java.util.Set) userInstances.get(tslcd.getUser());
					
					if (users == null)
					{
						java.util.HashSet instances = new java.util.HashSet();
						
						instances.add(tslcd.getInstance());
						
						userInstances.put(tslcd.getUser(), instances);
					}
					else if (!users.contains(tslcd.getInstance()))
					{
						// A new instance is admitted while the user is below the maximum. At the
						// maximum, the oldest instance is evicted to make room.
						if (users.size() < this.maxInstances)
						{
							users.add(tslcd.getInstance());
						}
						else
						{
							// do some cleanup by taking out the oldest instance in this
							// set. find an instance that has oldest timestamp.
							long currentMin = System.Int64.MaxValue;
							TSInstanceID oldestInstance = null;
							java.util.Iterator userArrayIter = users.iterator();
							while (userArrayIter.hasNext())
							{
								TSInstanceID currentInstance = (TSInstanceID) userArrayIter.next();
								// The id value must be numeric text, or parseLong throws. The
								// smallest value is treated as the oldest instance.
								long val = java.lang.Long.parseLong(currentInstance.getValue());
								if (currentMin > val)
								{
									currentMin = val;
									oldestInstance = currentInstance;
								}
							}
							
							// The evicted instance is recorded so that its next check fails.
							this.closedInstances.addLast(oldestInstance);
							users.remove(oldestInstance);
							users.add(tslcd.getInstance());
						}
					}
				}
				// At most 5 closed instances are kept; the oldest is dropped first, after which
				// that instance can be admitted again.
				if (this.closedInstances.size() > 5)
				{
					this.closedInstances.removeFirst();
				}
			}
			
			return tslcr;
		}
		
		/// <summary> Returns TSSimultaneousInstancesPerUserRestriction's expiration time.</summary>
		/// <returns> TSSimultaneousInstancesPerUserRestriction's expiration time.
		/// </returns>
		public long GetLicenseTime()
		{
			return expirationTime;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override System.String toString()
		{
			// Gives the maximum instance count followed by the expiration time.
			return this.maxInstances + " Simultaneous Instances per User " + expirationTime;
		}
		public System.String GetLicenseName()
		{
			return "simultaneousInstancesPerUser";
		}
		public int GetMaxInstances()
		{
			return this.maxInstances;
		}
	}
}

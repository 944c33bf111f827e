namespace com.soldetro.licensing
{
	/// <summary>
	/// Provides a container for storing the data fields for a license check.
	/// </summary>
	public sealed class TSLicenseCheckData : java.lang.Object
	{
		/// <summary>
		/// Returns the instance id.
		/// </summary>
		public TSInstanceID getInstance()
		{
			return instance;
		}

		/// <summary>
		/// Returns the user.
		/// </summary>
		public TSNamedUserID getUser()
		{
			return user;
		}

		/// <summary>
		/// Returns the feature.
		/// </summary>
		public TSFeatureID getFeature()
		{
			return feature;
		}

		/// <summary>
		/// Returns the feature set id.
		/// </summary>
		public TSFeatureSetID getFeatureSet()
		{
			return featureSet;
		}

		/// <summary>
		/// Returns the host.
		/// </summary>
		public TSHostID getHost()
		{
			return host;
		}

		/// <summary>
		/// Sets the feature.
		/// </summary>
		public void setFeature(TSFeatureID tsfid)
		{
			feature = tsfid;
		}

		/// <summary>
		/// Sets the instance id.
		/// </summary>
		public void setInstance(TSInstanceID tsiid)
		{
			instance = tsiid;
		}

		/// <summary>
		/// Sets the user.
		/// </summary>
		public void setUser(TSNamedUserID tsnuid)
		{
			user = tsnuid;
		}

		/// <summary>
		/// Sets the host.
		/// </summary>
		public void setHost(TSHostID tshid)
		{
			host = tshid;
		}

		/// <summary>
		/// Sets the feature set id.
		/// </summary>
		public void setLibray(TSFeatureSetID tsfsid)
		{
			// Replaces only the reference; the id object is not copied.
			featureSet = tsfsid;
		}

		/// <summary>
		/// Stores the user.
		/// </summary>
		private TSNamedUserID user;
		/// <summary>
		/// Stores the host.
		/// </summary>
		private TSHostID host;
		/// <summary>
		/// Stores the feature.
		/// </summary>
		private TSFeatureID feature;
		/// <summary>
		/// Stores the instance id.
		/// </summary>
		private TSInstanceID instance;
		/// <summary>
		/// Stores the feature set.
		/// </summary>
		private TSFeatureSetID featureSet;

		/// <summary>
		/// Each argument is stored as given; null values are neither checked nor replaced.
		/// </summary>
		public TSLicenseCheckData(TSNamedUserID tsnuid, TSHostID tshid, TSFeatureID tsfid, TSInstanceID tsiid, TSFeatureSetID tsfsid)
		{
			user = tsnuid;
			host = tshid;
			feature = tsfid;
			instance = tsiid;
			featureSet = tsfsid;
		}
	}
}

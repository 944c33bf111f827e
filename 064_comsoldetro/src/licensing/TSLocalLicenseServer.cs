/*
 * Serves license checks from a per-process cache of licenses keyed by license id, backed by a
 * license file on disk and a central license server reached over HTTP. isAvailable asks GetLicense
 * for the current license and runs a TSLicenseCheck against data built from the stored user, host,
 * instance and feature-set ids, and it may retry with a freshly fetched server copy. GetLicense
 * loads the local file, then either starts the nested LicenseUpdateThread in the background or
 * runs it on the calling thread. That thread downloads the server license, registers the user or
 * host when the license's restrictions do not list them, caches the result and may write it back
 * to the local file. The caller and the thread share the flags licenseUpdateThreadActive,
 * centralServerReachable and ignoreLocalLicense, plus lastCheckTime, through the static accessor
 * methods, and the ids must be set before any URL or file name is built.
 */
namespace com.soldetro.licensing
{
	/// <summary>
	/// Local side of the TSLicenseServer contract, as isCentralServer shows by always returning
	/// false.
	/// </summary>
	public sealed class TSLocalLicenseServer : global::java.lang.Object, global::com.soldetro.licensing.TSLicenseServer
	{
		
		/// <summary>
		/// Key into the licenses map and part of both the local file name and every server URL, so
		/// it must be non-null before those are built.
		/// </summary>
		private global::com.soldetro.licensing.TSLicenseID licenseId;
		
		// Named user this license was checked out for
		private global::com.soldetro.licensing.TSNamedUserID namedUserId;
		
		// A feature set to restrict check to.
		private global::com.soldetro.licensing.TSFeatureSetID featureSetId;
		
		// Host this license was checked out for
		private global::com.soldetro.licensing.TSHostID hostId;
		
		/// <summary>
		/// updateLocalServerParameters sets this to the current time in milliseconds as text, so
		/// each reload gives a new value; it is sent as the inst query parameter.
		/// </summary>
		private global::com.soldetro.licensing.TSInstanceID instanceId;
		
		/// <summary>
		/// Normalised lazily by getLocalServerLicenseDirectory, which appends a trailing '/' and
		/// stores the result back here.
		/// </summary>
		private string localLicenseDirectory;
		
		/// <summary>
		/// protocol, centralServerHost, port and path are combined by CreateServerUrl into every
		/// request URL.
		/// </summary>
		private string protocol;
		
		private string centralServerHost;
		
		private int port;
		
		private string path;
		
		/// <summary>
		/// Starts true. The update thread sets it false at the start of each attempt and back to
		/// true only after a downloaded license passes the integrity check. GetLicense reads it to
		/// decide whether to load the local file and whether to fetch, and isAvailable reads it to
		/// decide whether to retry.
		/// </summary>
		private bool centralServerReachable;
		
		/// <summary>
		/// Milliseconds at which the last update attempt began; together with UpdateIntervalMillis
		/// it decides whether GetLicense fetches again while the server is marked unreachable.
		/// </summary>
		private long lastCheckTime;
		
		/// <summary>
		/// Raw HashMap from TSLicenseID to TSLicense, so lookups depend on the id type's equality;
		/// clear() empties it.
		/// </summary>
		private global::java.util.Map licenses;
		
		/// <summary>
		/// True for the duration of LicenseUpdateThread.run; GetLicense polls it every 100 ms when
		/// it must wait for a running update.
		/// </summary>
		private bool licenseUpdateThreadActive;
		
		/// <summary>
		/// When true, GetLicense never contacts the central server, neither in the background nor
		/// through the fallback fetch.
		/// </summary>
		private bool offline;
		
		/// <summary>
		/// Cleared each time a LicenseUpdateThread is constructed, and set when a fetched license
		/// has an invalid central-server restriction; while it is set, GetLicense skips reading the
		/// local file.
		/// </summary>
		private bool ignoreLocalLicense;
		
		// millis
		private const int UpdateIntervalMillis = 60000;
		
		/// <summary>
		/// The error constants are resource keys: getSystemLicensingStringSafely turns them into
		/// message text, and some texts contain %ServerURLPlaceHolder% or %LicenseNamePlaceHolder%,
		/// which are replaced before throwing.
		/// </summary>
		public const string NO_LICENSE_ERROR = "TSLocalLicenseServer_NO_LICENSE_ERROR";
		
		public const string NO_LICENSE_CONFIGURATION_ERROR = "TSLocalLicenseServer_NO_LICENSE_CONFIGURATION_ERROR";
		
		public const string CORRUPTED_LICENSE_ERROR = "TSLocalLicenseServer_CORRUPTED_LICENSE_ERROR";
		
		public const string INVALID_SERVER_URL_ERROR = "TSLocalLicenseServer_INVALID_SERVER_URL_ERROR";
		
		public const string REGISTRATION_REQUEST_ERROR = "TSLocalLicenseServer_REGISTRATION_REQUEST_ERROR";
		
		public const string REGISTRATION_RESPONSE_ERROR = "TSLocalLicenseServer_REGISTRATION_RESPONSE_ERROR";
		
		public const string REGISTRATION_FAILED_ERROR = "TSLocalLicenseServer_REGISTRATION_FAILED_ERROR";
		
		public bool isCentralServerReachable()
		{
			return centralServerReachable;
		}
		
		/// <summary>
		/// Leaves licenseId, featureSetId, namedUserId and instanceId null.
		/// updateLocalServerParameters must fill them before isAvailable, CreateServerUrl or
		/// getLocalLicenseName are used, because those methods dereference them.
		/// </summary>
		public TSLocalLicenseServer()
		{
			this.hostId = new global::com.soldetro.licensing.TSHostID("hostid");
			this.localLicenseDirectory = "licenses";
			this.protocol = "http";
			this.centralServerHost = "localhost";
			this.port = 0;
			this.path = "/licensing";
			this.centralServerReachable = true;
			this.licenses = new global::java.util.HashMap();
			this.licenseUpdateThreadActive = false;
			this.offline = false;
			this.ignoreLocalLicense = false;
		}
		
		/// <summary>
		/// HashMap.put replaces any license already cached for the same id.
		/// </summary>
		public void addLicensedApplication(global::com.soldetro.licensing.TSLicenseID tslid, global::com.soldetro.licensing.TSLicense tsl)
		{
			this.licenses.put((object) tslid, (object) tsl);
		}
		
		// Test whether license is available for that feature and context
		public global::com.soldetro.licensing.TSLicenseCheckResult isAvailable(global::com.soldetro.licensing.TSFeatureID tsfid, bool b)
		{
			int r = (b) ? 1 : 0;
			// The feature set is required for every check; without it the method fails before any
			// license is loaded or fetched.
			if ((object) this.featureSetId == null || this.featureSetId.getValue() == null)
			{
				throw new global::com.soldetro.licensing.TSLicenseRuntimeException("License system is not configured properly. Feature set value not specified.");
			}
			// Passing true makes GetLicense refresh even when a current cached license exists.
			global::com.soldetro.licensing.TSLicense s = this.GetLicense(r != 0);
			global::com.soldetro.licensing.TSLicenseCheck t = new global::com.soldetro.licensing.TSLicenseCheck(s);
			global::com.soldetro.licensing.TSLicenseCheckResult u = t.isAvailable(this.getCheckData(tsfid), (global::com.soldetro.licensing.TSLicenseServer) this);
			// Check if there is a valid server-side license configured for the user
			if (!u.isValid() && 
				(((object) s == null || !s.isServerCopy()) && isCentralServerReachable()) || u.isCheckServerCopyIfFails())
			{
				// && binds tighter than ||, so this runs when the check failed, the license used
				// was missing or only a local copy, and the server is believed reachable. It also
				// runs whenever the result reports isCheckServerCopyIfFails, whether or not it is
				// valid. GetLicense(true) then forces a synchronous fetch.
				s = this.GetLicense(true);
				// Only a license marked as a server copy replaces the first result; if the forced
				// fetch ended with a local or older cached copy, the original result u is
				// returned.
				if (s.isServerCopy())
				{
					t = new global::com.soldetro.licensing.TSLicenseCheck(s);
					u = t.isAvailable(this.getCheckData(tsfid), (global::com.soldetro.licensing.TSLicenseServer) this);
				}
			}
			return u;
		}
		
		// Connect to license server, register the host, and obtain a license object
		protected internal global::com.soldetro.licensing.TSLicense registerHost()
		{
			global::com.soldetro.licensing.TSLicense r = null;
			global::java.net.URL s;
			try
			{
				// The URL targets TSRegisterHost.jsp and carries the current ids as query
				// parameters.
				s = this.GetRegisterHostUrl();
			}
			catch (global::java.net.MalformedURLException)
			{
				string t = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(INVALID_SERVER_URL_ERROR);
				throw new global::com.soldetro.licensing.TSLicenseRuntimeException(t);
			}
			global::java.net.URLConnection u;
			string v;
			string w;
			global::java.io.InputStream x;
			try
			{
				// Opening the input stream sends the registration request. Proxy credentials from
				// the system properties are installed as the JVM-wide default Authenticator only
				// when both user and password are non-empty. Both timeouts are 25 seconds, and any
				// IOException is reported with the server URL substituted into the message.
				u = s.openConnection();
				v = global::java.lang.System.getProperty("http.proxyUser");
				w = global::java.lang.System.getProperty("http.proxyPassword");
				if (v != null && !global::java.lang.String.instancehelper_equals(v, (object) "") && w != null && !global::java.lang.String.instancehelper_equals(w, (object) ""))
				{
					global::java.net.Authenticator.setDefault((global::java.net.Authenticator) new global::com.soldetro.licensing.LocalServerAuthenticator(this, v, w));
				}
				u.setReadTimeout(25000);
				u.setConnectTimeout(25000);
				x = u.getInputStream();
			}
			catch (global::java.io.IOException)
			{
				v = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(REGISTRATION_REQUEST_ERROR);
				v = com.soldetro.licensing.util.TSLicensingUtils.replace(v, "%ServerURLPlaceHolder%", s.toString());
				throw new global::com.soldetro.licensing.TSLicenseRuntimeException(v);
			}
			try
			{
				// A second connection to the same URL is opened, and LicenseDocument fills r from
				// that URL. r is marked as a server copy only after Load succeeds; any exception
				// from Load becomes REGISTRATION_REQUEST_ERROR.
				u = s.openConnection();
				v = global::java.lang.System.getProperty("http.proxyUser");
				w = global::java.lang.System.getProperty("http.proxyPassword");
				if (v != null && !global::java.lang.String.instancehelper_equals(v, (object) "") && w != null && !global::java.lang.String.instancehelper_equals(w, (object) ""))
				{
					global::java.net.Authenticator.setDefault((global::java.net.Authenticator) new global::com.soldetro.licensing.HostAuthenticator(this, v, w));
				}
				u.setReadTimeout(25000);
				u.setConnectTimeout(25000);
				x = u.getInputStream();
				r = new global::com.soldetro.licensing.TSLicense();
				global::com.soldetro.common.LicenseDocument y = new global::com.soldetro.common.LicenseDocument(s);
				y.SetLicense(r);
				try
				{
					y.Load();
					r.setServerCopy(true);
				}
				catch (global::System.Exception)
				{
					string ad = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(REGISTRATION_REQUEST_ERROR);
					ad = com.soldetro.licensing.util.TSLicensingUtils.replace(ad, "%ServerURLPlaceHolder%", s.toString());
					throw new global::com.soldetro.licensing.TSLicenseRuntimeException(ad);
				}
			}
			catch (global::java.io.IOException z)
			{
				// An IOException from this second request is only printed, and execution continues
				// to the checks below with whatever r holds.
				global::java.lang.Throwable.instancehelper_printStackTrace(z);
			}
			finally
			{
				// Closes the stream last assigned to x; a failure to close is raised as a
				// registration request error.
				if (x != null)
				{
					try
					{
						x.close();
					}
					catch (global::java.io.IOException)
					{
						string aa = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(REGISTRATION_REQUEST_ERROR);
						aa = com.soldetro.licensing.util.TSLicensingUtils.replace(aa, "%ServerURLPlaceHolder%", s.toString());
						throw new global::com.soldetro.licensing.TSLicenseRuntimeException(aa);
					}
				}
			}
			// A corrupted license aborts with CORRUPTED_LICENSE_ERROR before the host check.
			this.VerifyIntegrity(r);
			// If the host id is still missing from a HostLockedRestriction, the server's answer is
			// still written to the local license file before REGISTRATION_FAILED_ERROR is thrown
			// with the license name filled in.
			if (!this.IsHostRegistered(r))
			{
				v = this.getLocalLicenseName();
				SaveLicenseFile(r, new global::java.io.File(v));
				w = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(REGISTRATION_FAILED_ERROR);
				w = com.soldetro.licensing.util.TSLicensingUtils.replace(w, "%LicenseNamePlaceHolder%", r.getLicenseName());
				throw new global::com.soldetro.licensing.TSLicenseRuntimeException(w);
			}
			return r;
		}
		
		private global::java.net.URL GetRegisterHostUrl()
		{
			return this.CreateServerUrl("TSRegisterHost.jsp");
		}
		
		// Connect to license server, register the user, and obtain a license object
		protected internal global::com.soldetro.licensing.TSLicense registerUser()
		{
			global::com.soldetro.licensing.TSLicense r = null;
			global::java.net.URL s;
			try
			{
				// The registration request goes to TSRegisterUser.jsp and only its stream is
				// opened; its response is not parsed.
				s = this.GetRegisterUserUrl();
			}
			catch (global::java.net.MalformedURLException)
			{
				string t = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(INVALID_SERVER_URL_ERROR);
				throw new global::com.soldetro.licensing.TSLicenseRuntimeException(t);
			}
			global::java.net.URLConnection u;
			string v;
			string w;
			global::java.io.InputStream x;
			try
			{
				u = s.openConnection();
				v = global::java.lang.System.getProperty("http.proxyUser");
				w = global::java.lang.System.getProperty("http.proxyPassword");
				if (v != null && !global::java.lang.String.instancehelper_equals(v, (object) "") && w != null && !global::java.lang.String.instancehelper_equals(w, (object) ""))
				{
					global::java.net.Authenticator.setDefault((global::java.net.Authenticator) new global::com.soldetro.licensing.UserAuthenticator(this, v, w));
				}
				u.setReadTimeout(25000);
				u.setConnectTimeout(25000);
				x = u.getInputStream();
			}
			catch (global::java.io.IOException)
			{
				v = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(REGISTRATION_REQUEST_ERROR);
				v = com.soldetro.licensing.util.TSLicensingUtils.replace(v, "%ServerURLPlaceHolder%", s.toString());
				throw new global::com.soldetro.licensing.TSLicenseRuntimeException(v);
			}
			try
			{
				// The license is read from the separate TSGetLicense.jsp URL. s now points there,
				// so later error messages report that URL.
				s = this.GetLicenseUrl();
				r = new global::com.soldetro.licensing.TSLicense();
				global::com.soldetro.common.LicenseDocument y = new global::com.soldetro.common.LicenseDocument(s);
				y.SetLicense(r);
				try
				{
					y.Load();
					r.setServerCopy(true);
				}
				catch (global::System.Exception)
				{
					w = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(REGISTRATION_REQUEST_ERROR);
					w = com.soldetro.licensing.util.TSLicensingUtils.replace(w, "%ServerURLPlaceHolder%", s.toString());
					throw new global::com.soldetro.licensing.TSLicenseRuntimeException(w);
				}
			}
			catch (global::java.io.IOException z)
			{
				global::java.lang.Throwable.instancehelper_printStackTrace(z);
			}
			finally
			{
				if (x != null)
				{
					try
					{
						x.close();
					}
					catch (global::java.io.IOException)
					{
						string aa = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(REGISTRATION_REQUEST_ERROR);
						aa = com.soldetro.licensing.util.TSLicensingUtils.replace(aa, "%ServerURLPlaceHolder%", s.toString());
						throw new global::com.soldetro.licensing.TSLicenseRuntimeException(aa);
					}
				}
			}
			this.VerifyIntegrity(r);
			// Failure raises TSRegistrationFailedException. GetLicense catches it to release the
			// user's feature-set slots, and LicenseUpdateThread.run rethrows it.
			if (!this.IsUserRegistered(r))
			{
				v = this.getLocalLicenseName();
				SaveLicenseFile(r, new global::java.io.File(v));
				w = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(REGISTRATION_FAILED_ERROR);
				w = com.soldetro.licensing.util.TSLicensingUtils.replace(w, "%LicenseNamePlaceHolder%", r.getLicenseName());
				throw new global::com.soldetro.licensing.TSRegistrationFailedException(w);
			}
			return r;
		}
		
		private global::java.net.URL GetRegisterUserUrl()
		{
			return this.CreateServerUrl("TSRegisterUser.jsp");
		}
		
		// Sets the central server connection parameters.
		public void setCentralServer(string str1, string str2, int i, string str3)
		{
			// Protocol, host and path must be non-null, and nothing is stored unless all three
			// checks pass. Empty strings are accepted, and the port is stored without a range
			// check.
			if (str1 == null)
			{
				string str4 = "No protocol specified. Check your configuration.";
				throw new global::java.lang.IllegalArgumentException(str4);
			}
			else if (str2 == null)
			{
				string str5 = "No central server host name specified. Check your configuration.";
				throw new global::java.lang.IllegalArgumentException(str5);
			}
			if (str3 == null)
			{
				string str6 = "No path specified. Check your configuration.";
				throw new global::java.lang.IllegalArgumentException(str6);
			}
			this.protocol = str1;
			this.centralServerHost = str2;
			this.port = i;
			this.path = str3;
		}
		
		public void setCentralServerReachable(bool b)
		{
			int r = (b) ? 1 : 0;
			this.centralServerReachable = r != 0;
		}
		
		public void setOffline(bool b)
		{
			int r = (b) ? 1 : 0;
			this.offline = r != 0;
		}
		
		// Reloads local server paraneters from the static fields.
		protected internal void updateLocalServerParameters()
		{
			// Reads the license name, feature set and user name from the static TSLicenseManager
			// and TSILicenseManager settings; a null value leaves the previous id in place.
			string r = global::com.soldetro.licensing.TSLicenseManager.getLicenseName();
			string s = global::com.soldetro.licensing.TSLicenseManager.getFeatureSet();
			string t = global::com.soldetro.licensing.TSILicenseManager.getUserName();
			string u = new global::java.lang.StringBuilder().append("").append(global::java.lang.System.currentTimeMillis()).toString();
			if (r != null)
			{
				this.licenseId = new global::com.soldetro.licensing.TSLicenseID(r);
			}
			if (s != null)
			{
				this.featureSetId = new global::com.soldetro.licensing.TSFeatureSetID(s);
			}
			if (t != null)
			{
				this.namedUserId = new global::com.soldetro.licensing.TSNamedUserID(t);
			}
			// The host id is refreshed only when no named user is set at all; otherwise it keeps
			// its earlier value.
			if ((object) this.namedUserId == null)
			{
				string v = global::com.soldetro.licensing.TSILicenseManager.getHostid();
				if (v != null)
				{
					this.hostId = new global::com.soldetro.licensing.TSHostID(v);
				}
			}
			// u is built from the clock, so it is never null and the instance id is replaced on
			// every call.
			if (u != null)
			{
				this.instanceId = new global::com.soldetro.licensing.TSInstanceID(u);
			}
			// Unlike the ids, the connection settings and directory are copied without null
			// checks.
			this.protocol = global::com.soldetro.licensing.TSILicenseManager.getProtocol();
			this.centralServerHost = global::com.soldetro.licensing.TSILicenseManager.getCentralServerHostName();
			this.port = global::com.soldetro.licensing.TSILicenseManager.getPort();
			this.path = global::com.soldetro.licensing.TSILicenseManager.getPath();
			this.localLicenseDirectory = global::com.soldetro.licensing.TSILicenseManager.getLocalLicenseDirectory();
		}
		
		// Returns true the license checked out is a stand-alone license.
		public bool isLicenseStandAlone()
		{
			// GetLicense(false) may load the local file or start a background update as a side
			// effect.
			global::com.soldetro.licensing.TSLicense r = this.GetLicense(false);
			return global::com.soldetro.licensing.TSLicenseManager.isLicenseStandalone(r);
		}
		
		private global::java.net.URL GetLicenseUrl()
		{
			return this.CreateServerUrl("TSGetLicense.jsp");
		}
		
		private void VerifyIntegrity(global::com.soldetro.licensing.TSLicense r)
		{
			// Every license passes through this check, whether it came from the local file, the
			// update thread or registration.
			if (global::com.soldetro.licensing.TSLicenseIntegrityCheck.isCorrupted(r))
			{
				string s = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(CORRUPTED_LICENSE_ERROR);
				throw new global::com.soldetro.licensing.TSLicenseRuntimeException(s);
			}
		}
		
		internal static void SaveLicenseFile(global::com.soldetro.licensing.TSLicense r, global::java.io.File s)
		{
			// Locks on the class object, so writes from all instances and threads are serialised.
			global::java.lang.Class x = ikvm.@internal.ClassLiteral<TSLocalLicenseServer>.Value;
			object t = x;
			global::System.Threading.Monitor.Enter(x);
			try
			{
				global::com.soldetro.common.LicenseXmlWriter u;
				try
				{
					// Missing parent directories are created first. The file is created if absent,
					// and FileWriter then replaces its content with the license XML.
					global::java.io.File parentFile = s.getParentFile();
					if (parentFile != null)
					{
						parentFile.mkdirs();
					}
					if (!s.exists())
					{
						println(new global::java.lang.StringBuilder().append("[LicenseUpdateThread]: ").append((object) s).toString());
						s.createNewFile();
					}
					u = new global::com.soldetro.common.LicenseXmlWriter((global::java.io.Writer) new global::java.io.FileWriter(s));
					u.SetLicense(r);
					u.WriteXml();
				}
				catch (global::java.io.IOException v)
				{
					// IO failures are only logged, so callers continue as if the save succeeded.
					println("[LicenseUpdateThread]: Can't create local license file...");
					global::java.lang.Throwable.instancehelper_printStackTrace(v);
				}
			}
			finally
			{
				global::System.Threading.Monitor.Exit(t);
			}
		}
		
		private global::java.net.URL CreateServerUrl(string str)
		{
			// Example: with path "licensing", str "TSGetLicense.jsp" and no named user, s becomes
			// "/licensing/TSGetLicense.jsp?rnd=0.42…&time=…&licenseName=…&inst=…&featureSetID=…&hostid=…".
			long r = global::java.lang.System.currentTimeMillis();
			string s = "";
			// A null path or "/" falls back to the fixed "/tslicenseserver" prefix.
			if (this.path != null && !global::java.lang.String.instancehelper_equals(this.path, (object) "/"))
			{
				s = new global::java.lang.StringBuilder().append(s).append("/").append(this.path).toString();
			}
			else
			{
				s = new global::java.lang.StringBuilder().append(s).append("/tslicenseserver").toString();
			}
			s = new global::java.lang.StringBuilder().append(s).append("/").append(str).toString();
			// The random number and the timestamp make every request's query string different from
			// the previous one.
			s = new global::java.lang.StringBuilder().append(s).append("?rnd=").append(global::java.lang.Math.random()).toString();
			s = new global::java.lang.StringBuilder().append(s).append("&time=").append(r).toString();
			// Each id value is URL-encoded through Encode, and licenseId, instanceId, featureSetId
			// and hostId are all dereferenced here, so none may be null.
			s = new global::java.lang.StringBuilder().append(s).append("&licenseName=").append(this.Encode(this.licenseId.getValue())).toString();
			s = new global::java.lang.StringBuilder().append(s).append("&inst=").append(this.Encode(this.instanceId.getValue())).toString();
			s = new global::java.lang.StringBuilder().append(s).append("&featureSetID=").append(this.Encode(this.featureSetId.getValue())).toString();
			s = new global::java.lang.StringBuilder().append(s).append("&hostid=").append(this.Encode(this.hostId.getValue())).toString();
			// The user parameter is appended only when a named user is set.
			if ((object) this.namedUserId != null)
			{
				s = new global::java.lang.StringBuilder().append(s).append("&user=").append(this.Encode(this.namedUserId.getValue())).toString();
			}
			return new global::java.net.URL(this.protocol, this.centralServerHost, this.port, s);
		}
		
		private global::com.soldetro.licensing.TSLicense GetLicense(bool r)
		{
			int s = (r) ? 1 : 0;
			// u keeps the originally cached license, so the fallback at the end can return it if
			// the fetch yields nothing.
			global::com.soldetro.licensing.TSLicense t = (global::com.soldetro.licensing.TSLicense) this.licenses.get((object) this.licenseId);
			global::com.soldetro.licensing.TSLicense u = t;
			// A refresh happens when nothing is cached, when the cached license reports
			// needsUpdate, or when the caller forces it.
			if ((object) t == null || t.needsUpdate() || s != 0)
			{
				try
				{
					// The local file is read only when no update is running, the server is
					// believed reachable and ignoreLocalLicense is clear. A missing file or a
					// failed integrity check throws into the general catch below, which then
					// fetches from the server.
					if (!this.isLicenseUpdateThreadActive() && this.centralServerReachable && !this.ignoreLocalLicense)
					{
						t = new global::com.soldetro.licensing.TSLicense();
						global::java.io.File file = new global::java.io.File(this.getLocalLicenseName());
						global::com.soldetro.common.LicenseDocument y = new global::com.soldetro.common.LicenseDocument(file);
						y.SetLicense(t);
						y.Load();
						t.setServerCopy(false);
						this.licenses.put((object) this.licenseId, (object) t);
						this.addLicensedApplication(this.licenseId, t);
						this.VerifyIntegrity(t);
					}
					// A fetch is attempted when the server is believed reachable, when it is
					// forced, or when 60 s have passed since lastCheckTime. Example: unreachable,
					// lastCheckTime 1,000,000 and now 1,030,000 gives 1,030,000 > 1,060,000, which
					// is false, so no unforced fetch.
					if (this.centralServerReachable || global::java.lang.System.currentTimeMillis() > this.lastCheckTime + UpdateIntervalMillis || s != 0)
					{
						if (!this.offline)
						{
							if (!this.isLicenseUpdateThreadActive())
							{
								// When not forced, the update runs on a new thread and this call
								// returns the local or cached license at once. When forced,
								// RunAndGetLicense runs the update on this thread, and a null
								// result keeps t.
								if (s == 0)
								{
									global::com.soldetro.licensing.TSLocalLicenseServer.LicenseUpdateThread x = new global::com.soldetro.licensing.TSLocalLicenseServer.LicenseUpdateThread(this);
									x.start();
								}
								else
								{
									global::com.soldetro.licensing.TSLocalLicenseServer.LicenseUpdateThread x = new global::com.soldetro.licensing.TSLocalLicenseServer.LicenseUpdateThread(this);
									global::com.soldetro.licensing.TSLicense v = x.RunAndGetLicense();
									if ((object) v != null)
									{
										t = v;
									}
								}
							}
							else if (this.isLicenseUpdateThreadActive() && s != 0)
							{
								// Forced while another update is running: the loop waits in 100 ms
								// steps until that update ends. It then reads the local file,
								// which the finished update writes when caching is enabled, and
								// marks the result as a server copy.
								for (;;)
								{
									if (!this.isLicenseUpdateThreadActive())
									{
										break;
									}
									global::java.lang.Thread.sleep(100L);
								}
								t = new global::com.soldetro.licensing.TSLicense();
								global::java.io.File file = new global::java.io.File(this.getLocalLicenseName());
								global::com.soldetro.common.LicenseDocument y = new global::com.soldetro.common.LicenseDocument(file);
								y.SetLicense(t);
								y.Load();
								t.setServerCopy(true);
								this.licenses.put((object) this.licenseId, (object) t);
								this.addLicensedApplication(this.licenseId, t);
								this.VerifyIntegrity(t);
							}
						}
					}
				}
				catch (global::com.soldetro.licensing.TSRegistrationFailedException)
				{
					// Releases the feature-set slots the user holds in t before propagating the
					// registration failure.
					this.ReleaseUserFeatureSets(t);
					throw;
				}
				catch (global::System.Exception)
				{
					// Any other failure leads to a synchronous fetch, but only if no update is
					// running and the client is not offline.
					if (!this.isLicenseUpdateThreadActive() && !this.offline)
					{
						println("Fetching central license...");
						global::com.soldetro.licensing.TSLocalLicenseServer.LicenseUpdateThread ab = new global::com.soldetro.licensing.TSLocalLicenseServer.LicenseUpdateThread(this);
						t = ab.RunAndGetLicense();
						// With nothing fetched and nothing cached before, the error says which
						// server was tried when the configuration is complete, and reports a
						// missing configuration otherwise.
						if ((object) t == null && (object) u == null)
						{
							string ad;
							string ae;
							// The configuration counts as complete when protocol, host, path and
							// license id are all non-null and non-empty.
							if (this.protocol != null && !global::java.lang.String.instancehelper_equals(this.protocol, (object) "") && this.centralServerHost != null && !global::java.lang.String.instancehelper_equals(this.centralServerHost, (object) "") && this.path != null && !global::java.lang.String.instancehelper_equals(this.path, (object) "") && (object) this.licenseId != null && !((com.soldetro.licensing.util.TSStringID) this.licenseId).equals((object) "") && this.licenseId.getValue() != null && !global::java.lang.String.instancehelper_equals(this.licenseId.getValue(), (object) ""))
							{
								ad = null;
								try
								{
									// The URL is built only for the message; if it is malformed,
									// ad stays null in the substituted text.
									ad = new global::java.net.URL(this.protocol, this.centralServerHost, this.port, new global::java.lang.StringBuilder().append("/").append(this.path).toString()).toString();
									println(new global::java.lang.StringBuilder().append("Fetching central license from ").append(ad).toString());
								}
								catch (global::java.net.MalformedURLException)
								{
									com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(NO_LICENSE_CONFIGURATION_ERROR);
								}
								ae = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(NO_LICENSE_ERROR);
								ae = com.soldetro.licensing.util.TSLicensingUtils.replace(ae, "%ServerURLPlaceHolder%", ad);
							}
							else
							{
								ae = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(NO_LICENSE_CONFIGURATION_ERROR);
							}
							throw new global::com.soldetro.licensing.TSLicenseRuntimeException(ae);
						}
						// If the fetch returned nothing but a license was cached before the
						// refresh, that older license is returned.
						if ((object) t == null && (object) u != null)
						{
							t = u;
						}
					}
				}
			}
			return t;
		}
		
		private bool IsUserRegistered(global::com.soldetro.licensing.TSLicense r)
		{
			// Returns true when the license has no NamedUserFeatureRestriction. Otherwise each
			// such restriction resets s, so the last one in iteration order decides. Example: [A
			// lists the user, B does not] gives false.
			int s = 1;
			global::java.util.Iterator t = r.getRestrictions().iterator();
			while (t.hasNext())
			{
				object u = t.next();
				if (u is global::com.soldetro.common.NamedUserFeatureRestriction)
				{
					s = 0;
					global::com.soldetro.common.NamedUserFeatureRestriction v = (global::com.soldetro.common.NamedUserFeatureRestriction) u;
					if (v.GetUsers().contains((object) this.namedUserId))
					{
						s = 1;
					}
				}
			}
			return s != 0;
		}
		
		private string Encode(string r)
		{
			try
			{
				// Uses the platform encoding from the file.encoding property; any exception yields
				// an empty parameter value instead of failing the URL.
				return global::java.net.URLEncoder.encode(r, global::java.lang.System.getProperty("file.encoding"));
			}
			catch (global::System.Exception)
			{
				return "";
			}
		}
		
		private void ReleaseUserFeatureSets(global::com.soldetro.licensing.TSLicense r)
		{
			// For each named-user restriction, the slot for the feature set held by the current
			// user is released, if there is one.
			global::java.util.Iterator s = r.getRestrictions().iterator();
			while (s.hasNext())
			{
				object t = s.next();
				if (t is global::com.soldetro.common.NamedUserFeatureRestriction)
				{
					global::com.soldetro.common.NamedUserFeatureRestriction u = (global::com.soldetro.common.NamedUserFeatureRestriction) t;
					global::com.soldetro.licensing.TSFeatureSet v = u.GetFeatureSet(this.namedUserId);
					if ((object) v != null)
					{
						u.ReleaseSlot(this.namedUserId, v);
					}
				}
			}
		}
		
		private bool IsHostRegistered(global::com.soldetro.licensing.TSLicense r)
		{
			// Same rule as IsUserRegistered, applied to HostLockedRestriction and the current host
			// id: the last host-locked restriction decides, and no such restriction means
			// registered.
			int s = 1;
			global::java.util.Iterator t = r.getRestrictions().iterator();
			while (t.hasNext())
			{
				object u = t.next();
				if (u is global::com.soldetro.common.HostLockedRestriction)
				{
					s = 0;
					global::com.soldetro.common.HostLockedRestriction v = (global::com.soldetro.common.HostLockedRestriction) u;
					if (v.GetHostIds().contains((object) this.hostId))
					{
						s = 1;
					}
				}
			}
			return s != 0;
		}
		
		// Retrieves currently cached license check data.
		public global::com.soldetro.licensing.TSLicenseCheckData getCheckData(global::com.soldetro.licensing.TSFeatureID tsfid)
		{
			// Builds a new snapshot from the current fields on each call, so later id changes do
			// not affect data already handed out.
			return new global::com.soldetro.licensing.TSLicenseCheckData(this.namedUserId, this.hostId, tsfid, this.instanceId, this.featureSetId);
		}
		
		// Returns the name (with full path) of the local license file.
		public string getLocalLicenseName()
		{
			// Example: directory "licenses", user "user1" and license id "app" give
			// "licenses/user1.app.license.local"; without a user the name is
			// "licenses/.app.license.local".
			string r = ((object) this.namedUserId == null) ? "" : this.namedUserId.getValue();
			return new global::java.lang.StringBuilder().append(this.getLocalServerLicenseDirectory()).append(r).append(".").append(this.licenseId.getValue()).append(".license.local").toString();
		}
		
		// Returns the directory for locally cached license files. A non-empty directory
		// is always returned with a '/' separator at the end.
		public string getLocalServerLicenseDirectory()
		{
			// An empty directory is returned unchanged, which places license files in the working
			// directory.
			if (this.localLicenseDirectory.Length > 0 && !global::java.lang.String.instancehelper_endsWith(this.localLicenseDirectory, "/"))
			{
				global::java.lang.StringBuilder str = new global::java.lang.StringBuilder();
				this.localLicenseDirectory = str.append(this.localLicenseDirectory).append("/").toString();
			}
			return this.localLicenseDirectory;
		}
		
		protected internal bool isLicenseUpdateThreadActive()
		{
			return this.licenseUpdateThreadActive;
		}
		
		protected internal static void println(string str)
		{
			// Output goes to standard error only while TSLicenseManager.debugMode is set.
			if (global::com.soldetro.licensing.TSLicenseManager.debugMode)
			{
				global::java.lang.System.err.println(str);
			}
		}
		
		/// <summary>
		/// The field defaults are assigned first and then overwritten by the arguments. A missing
		/// license id aborts construction, while a missing host id is only logged, and hostId then
		/// takes the null argument.
		/// </summary>
		public TSLocalLicenseServer(global::com.soldetro.licensing.TSLicenseID tslid, global::com.soldetro.licensing.TSFeatureSetID tsfsid, global::com.soldetro.licensing.TSHostID tshid, global::com.soldetro.licensing.TSNamedUserID tsnuid, global::com.soldetro.licensing.TSInstanceID tsiid, string str)
		{
			this.hostId = new global::com.soldetro.licensing.TSHostID("hostid");
			this.localLicenseDirectory = "licenses";
			this.protocol = "http";
			this.centralServerHost = "localhost";
			this.port = 0;
			this.path = "/licensing";
			this.centralServerReachable = true;
			this.licenses = new global::java.util.HashMap();
			this.licenseUpdateThreadActive = false;
			this.offline = false;
			this.ignoreLocalLicense = false;
			if ((object) tslid == null)
			{
				throw new global::com.soldetro.licensing.TSLicenseRuntimeException("No application name found.\nMake sure initTSSLicensing() is called before checking features.");
			}
			if ((object) tshid == null)
			{
				println("[Local license server]: No host id found.");
			}
			this.licenseId = tslid;
			this.featureSetId = tsfsid;
			this.hostId = tshid;
			this.namedUserId = tsnuid;
			this.instanceId = tsiid;
			this.localLicenseDirectory = str;
		}
		
		public bool isCentralServer()
		{
			return false;
		}
		
		public void clear()
		{
			// Emptying the cache makes the next GetLicense call reload the license.
			this.licenses.clear();
		}
		
		protected internal void setLicenseUpdateThreadActive(bool b)
		{
			int r = (b) ? 1 : 0;
			this.licenseUpdateThreadActive = r != 0;
		}
		
		/// <summary>
		/// These static helpers give the nested LicenseUpdateThread access to the owner's private
		/// state. SetLocalLicenseLoaded sets ignoreLocalLicense, and each setter returns the value
		/// it stored.
		/// </summary>
		internal static bool SetLocalLicenseLoaded(global::com.soldetro.licensing.TSLocalLicenseServer r, bool s)
		{
			int t = (s) ? 1 : 0;
			r.ignoreLocalLicense = t != 0;
			return t != 0;
		}
		
		internal static long SetLastCheckTime(global::com.soldetro.licensing.TSLocalLicenseServer r, long s)
		{
			r.lastCheckTime = s;
			return s;
		}
		
		internal static global::java.net.URL GetServerLicenseUrl(global::com.soldetro.licensing.TSLocalLicenseServer r)
		{
			return r.GetLicenseUrl();
		}
		
		internal static bool SetServerReachableFlag(global::com.soldetro.licensing.TSLocalLicenseServer r, bool s)
		{
			int t = (s) ? 1 : 0;
			r.centralServerReachable = t != 0;
			return t != 0;
		}
		
		internal static void CheckLicenseIntegrity(global::com.soldetro.licensing.TSLocalLicenseServer r, global::com.soldetro.licensing.TSLicense s)
		{
			r.VerifyIntegrity(s);
		}
		
		internal static bool IsUserRegisteredIn(global::com.soldetro.licensing.TSLocalLicenseServer r, global::com.soldetro.licensing.TSLicense s)
		{
			return r.IsUserRegistered(s);
		}
		
		internal static bool IsHostRegisteredIn(global::com.soldetro.licensing.TSLocalLicenseServer r, global::com.soldetro.licensing.TSLicense s)
		{
			return r.IsHostRegistered(s);
		}
		
		internal static global::com.soldetro.licensing.TSLicenseID GetLicenseId(global::com.soldetro.licensing.TSLocalLicenseServer r)
		{
			return r.licenseId;
		}
		
		// Thread invoked to check the central server if there is a licens server configured for the user
		internal class LicenseUpdateThread : global::java.lang.Thread
		{
			/// <summary>
			/// Stays null unless run completes the whole fetch without an exception.
			/// </summary>
			protected internal global::com.soldetro.licensing.TSLicense FetchedLicense;
			
			internal readonly global::com.soldetro.licensing.TSLocalLicenseServer Owner;
			
			public LicenseUpdateThread(global::com.soldetro.licensing.TSLocalLicenseServer r) : base()
			{
				this.Owner = r;
				this.FetchedLicense = null;
				// Constructing an update clears the owner's ignoreLocalLicense, even if the thread
				// is never started.
				global::com.soldetro.licensing.TSLocalLicenseServer.SetLocalLicenseLoaded(r, false);
			}
			
			public virtual global::com.soldetro.licensing.TSLicense RunAndGetLicense()
			{
				// run executes on the caller's thread here. The result is null if run returned
				// early because another update was active, or if its exception was swallowed.
				this.run();
				return this.FetchedLicense;
			}
			
			public override void run()
			{
				// Only one update per owner proceeds; a second one returns immediately without a
				// result.
				if (this.Owner.isLicenseUpdateThreadActive())
				{
					return;
				}
				this.Owner.setLicenseUpdateThreadActive(true);
				try
				{
					// The time is stamped before any network call, so a failed attempt also delays
					// the next unforced fetch while the server is marked unreachable.
					global::com.soldetro.licensing.TSLocalLicenseServer.SetLastCheckTime(this.Owner, global::java.lang.System.currentTimeMillis());
					global::java.net.URL r;
					try
					{
						r = global::com.soldetro.licensing.TSLocalLicenseServer.GetServerLicenseUrl(this.Owner);
					}
					catch (global::java.net.MalformedURLException)
					{
						string w = com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(global::com.soldetro.licensing.TSLocalLicenseServer.INVALID_SERVER_URL_ERROR);
						throw new global::com.soldetro.licensing.TSLicenseRuntimeException(w);
					}
					// The server counts as unreachable until a downloaded license passes the
					// integrity check.
					global::com.soldetro.licensing.TSLocalLicenseServer.SetServerReachableFlag(this.Owner, false);
					global::com.soldetro.licensing.TSLocalLicenseServer.println(new global::java.lang.StringBuilder().append("[LicenseUpdateThread]: Proxy: ").append(global::com.soldetro.licensing.TSLicenseManager.isUseProxy()).append(" ").append(global::com.soldetro.licensing.TSLicenseManager.getProxyServerName()).append(" ").append(global::com.soldetro.licensing.TSLicenseManager.getProxyServerPort()).toString());
					// The proxy password is masked as **** in the debug output.
					global::com.soldetro.licensing.TSLocalLicenseServer.println(new global::java.lang.StringBuilder().append("[LicenseUpdateThread]: Authentication: ").append(global::com.soldetro.licensing.TSLicenseManager.isProxyUseAuthentication()).append(" ").append("Inititalize: ").append(global::com.soldetro.licensing.TSLicenseManager.isProxyAuthenticationInitialized()).append(" ").append(global::com.soldetro.licensing.TSLicenseManager.getProxyUser()).append(" ").append("****").toString());
					global::com.soldetro.licensing.TSLocalLicenseServer.println(new global::java.lang.StringBuilder().append("[LicenseUpdateThread]: Trying to reach central license server as: ").append(r.toExternalForm()).toString());
					global::com.soldetro.licensing.TSLicense aa = new global::com.soldetro.licensing.TSLicense();
					global::com.soldetro.common.LicenseDocument ab = new global::com.soldetro.common.LicenseDocument(r);
					ab.SetLicense(aa);
					// Exceptions from Load are not wrapped here; they reach the general handler at
					// the end, which marks the server unreachable.
					ab.Load();
					try
					{
						// A corrupted download is treated as an unreachable server: it is wrapped
						// in TSCentralServerUnreachableException and handled by the first catch
						// below.
						global::com.soldetro.licensing.TSLocalLicenseServer.CheckLicenseIntegrity(this.Owner, aa);
						aa.setServerCopy(true);
					}
					catch (global::com.soldetro.licensing.TSLicenseRuntimeException ad)
					{
						string message = new global::java.lang.StringBuilder().append("[ServerUnreachableException]: Trying to reach central license server as: ").append(r.toExternalForm()).toString();
						global::com.soldetro.licensing.TSCentralServerUnreachableException bb = new global::com.soldetro.licensing.TSCentralServerUnreachableException(message);
						bb.setOriginalException(ad);
						throw bb;
					}
					global::com.soldetro.licensing.TSLocalLicenseServer.SetServerReachableFlag(this.Owner, true);
					// User registration comes before host registration, and each may replace aa.
					// On failure the active flag is cleared before rethrowing; a
					// TSRegistrationFailedException then leaves run, while other license errors
					// are logged and swallowed below.
					if (!global::com.soldetro.licensing.TSLocalLicenseServer.IsUserRegisteredIn(this.Owner, aa))
					{
						global::com.soldetro.licensing.TSLocalLicenseServer.println("[LicenseUpdateThread]: User is not registered in this license. Trying to register user...");
						try
						{
							aa = this.Owner.registerUser();
						}
						catch (global::com.soldetro.licensing.TSLicenseRuntimeException)
						{
							this.Owner.setLicenseUpdateThreadActive(false);
							throw;
						}
					}
					if (!global::com.soldetro.licensing.TSLocalLicenseServer.IsHostRegisteredIn(this.Owner, aa))
					{
						global::com.soldetro.licensing.TSLocalLicenseServer.println("[LicenseUpdateThread]: Host is not registered in this license. Trying to register host...");
						try
						{
							aa = this.Owner.registerHost();
						}
						catch (global::com.soldetro.licensing.TSLicenseRuntimeException)
						{
							this.Owner.setLicenseUpdateThreadActive(false);
							throw;
						}
					}
					// The license is cached in the owner's map before the decision on writing it
					// to disk.
					this.Owner.addLicensedApplication(global::com.soldetro.licensing.TSLocalLicenseServer.GetLicenseId(this.Owner), aa);
					// The license is written only when a directory is set, it has no invalid
					// central-server restriction and caching is enabled. With an invalid
					// restriction, ignoreLocalLicense is set so GetLicense stops reading the local
					// file.
					if (this.Owner.getLocalServerLicenseDirectory() != null && !aa.hasInvalidCentralServerRestriction() && global::com.soldetro.licensing.TSILicenseManager.isCachingLicenses())
					{
						string licenseName = this.Owner.getLocalLicenseName();
						global::java.io.File co = new global::java.io.File(licenseName);
						global::com.soldetro.licensing.TSLocalLicenseServer.SaveLicenseFile(aa, co);
					}
					else if (!global::com.soldetro.licensing.TSILicenseManager.isCachingLicenses())
					{
						global::com.soldetro.licensing.TSLocalLicenseServer.println("License caching is disabled. Local license is not saved.");
					}
					else
					{
						global::com.soldetro.licensing.TSLocalLicenseServer.println("License contains invalid server restriction! Save cancelled.");
						global::com.soldetro.licensing.TSLocalLicenseServer.SetLocalLicenseLoaded(this.Owner, true);
					}
					// Set only after every step above has succeeded.
					this.FetchedLicense = aa;
				}
				catch (global::com.soldetro.licensing.TSCentralServerUnreachableException)
				{
					global::com.soldetro.licensing.TSLocalLicenseServer.println("[LicenseUpdateThread]: Server seems offline. Giving up.\n");
					global::com.soldetro.licensing.TSLocalLicenseServer.SetServerReachableFlag(this.Owner, false);
				}
				catch (global::com.soldetro.licensing.TSRegistrationFailedException y)
				{
					// Registration failure marks the server unreachable and propagates to the
					// caller. On a started thread this ends that thread; through RunAndGetLicense
					// it reaches GetLicense, which releases the user's feature sets.
					global::com.soldetro.licensing.TSLocalLicenseServer.SetServerReachableFlag(this.Owner, false);
					global::com.soldetro.licensing.TSLocalLicenseServer.println(new global::java.lang.StringBuilder().append("[LicenseUpdateThread]: ").append(global::java.lang.Throwable.instancehelper_getMessage(y)).append("\n").toString());
					throw;
				}
				catch (global::com.soldetro.licensing.TSLicenseRuntimeException t)
				{
					global::com.soldetro.licensing.TSLocalLicenseServer.println(new global::java.lang.StringBuilder().append("[LicenseUpdateThread]: ").append(global::java.lang.Throwable.instancehelper_getMessage(t)).append("\n").toString());
					global::com.soldetro.licensing.TSLocalLicenseServer.SetServerReachableFlag(this.Owner, false);
				}
				catch (global::System.Exception z)
				{
					global::com.soldetro.licensing.TSLocalLicenseServer.println(new global::java.lang.StringBuilder().append("[LicenseUpdateThread]: Cannot read central license... ").append(global::java.lang.Throwable.instancehelper_getLocalizedMessage(z)).append("\n").toString());
					global::com.soldetro.licensing.TSLocalLicenseServer.SetServerReachableFlag(this.Owner, false);
				}
				finally
				{
					// Always clears the active flag, so callers waiting in GetLicense's polling
					// loop can continue even after a failure.
					this.Owner.setLicenseUpdateThreadActive(false);
				}
			}
		}
	}
}

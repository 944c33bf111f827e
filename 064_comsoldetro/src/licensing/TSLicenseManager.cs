using System.Runtime.CompilerServices;

using IKVM.Runtime;
using IKVM.Attributes;

using java.io;
using java.lang;
using java.net;
using java.util;

using com.soldetro.common;
using com.soldetro.licensing;
using com.soldetro.licensing.client;
using com.soldetro.licensing.util;

namespace com.soldetro.licensing
{

	/// <summary>
	/// <code><blockquote>TSLicenseManager</blockquote></code> is the API used by all licensing clients to access the licensing system.
	/// 
	/// @since 9.1
	/// </summary>
	[SourceFile(null)]
	public sealed class TSLicenseManager : Object
	{
		internal static bool debugMode = false;

		internal static bool licenseVerified = false;

		internal static TSLicenseID licenseId;

		internal static TSHostID hostId;

		/// <summary>
		/// Starts as DEFAULT_FEATURE_SET_NAME, so getFeatureSet returns that name until
		/// setFeatureSetName is called.
		/// </summary>
		internal static TSFeatureSetID featureSetId = new TSFeatureSetID(DEFAULT_FEATURE_SET_NAME);

		internal static string serverProtocol;

		internal static string centralServerHost;

		internal static int serverPort;

		internal static string serverPath = LICENSE_SERVER_SERVICE_NAME;

		internal static string localLicenseDir;

		internal static Map serverBySession = new WeakHashMap();

		internal static Map sessionByThread = new WeakHashMap();

		internal static TSLocalLicenseServer localServer;

		internal static TSNamedUserID namedUserId;

		internal static TSInstanceID instanceId;

		internal static TSLicensingErrorHandler errorHandler;

		internal static bool licensingInitialized = false;

		internal static bool cachingEnabled = true;

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static TSFeatureID deploymentFeature = new TSFeatureID("DEPLOYMENT");

		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static TSFeatureID developmentFeature = new TSFeatureID("DEVELOPMENT");

		/// <summary>
		/// Compared with DeploymentDistribution and DevelopmentDistribution throughout; no shown
		/// code changes it.
		/// </summary>
		internal static string distributionType = "DEPLOYMENT_DISTRIBUTION";

		internal static bool proxyAuthenticationRequired;

		[System.NonSerialized]
		private static string classPathDirectory = null;

		public const string DEFAULT_FEATURE_SET_NAME = "DefaultFeatureSet";

		internal const string DeploymentDistribution = "DEPLOYMENT_DISTRIBUTION";

		internal const string DevelopmentDistribution = "DEVELOPMENT_DISTRIBUTION";

		public const string LICENSE_SERVER_SERVICE_NAME = "tslicenseserver";

		public const string LICENSE_NAME = "licenseName";

		public const string FEATURE_SET = "featureSet";

		public const string PROTOCOL = "protocol";

		public const string CENTRAL_SERVER_HOST_NAME = "centralServerHostName";

		public const string PORT = "port";

		public const string PATH = "path";

		public const string LICENSE_NAME_PROPERTY_NAME = "com.soldetro.licensing.licenseName";

		public const string FEATURE_SET_PROPERTY_NAME = "com.soldetro.licensing.featureSet";

		public const string PROTOCOL_PROPERTY_NAME = "com.soldetro.licensing.protocol";

		public const string CENTRAL_SERVER_HOST_NAME_PROPERTY_NAME = "com.soldetro.licensing.centralServerHostName";

		public const string PORT_PROPERTY_NAME = "com.soldetro.licensing.port";

		public const string PATH_PROPERTY_NAME = "com.soldetro.licensing.path";

		/// 
		/// 	<summary> * The license key value used for all deployment libraries.
		/// 	  * All deployed software should use this license key by default.
		/// 	  * Otherwise, deployed software will attempt to check out a license
		/// 	  * from a license server.
		///   
		/// 	  * @since 9.1 </summary>
		/// 	
		public const string DEPLOYMENT_LICENSE = "TS_DEPLOYMENT_LICENSE_PLACE_HOLDER";

		public const string LOCAL_LICENSE_DIRECTORY = "localLicenseDirectory";

		internal const string LocalPropertiesFileName = "licensing.local.properties";

		public const string WRONG_LIBRARY_TYPE_ERROR = "TSLicenseManager_WRONG_LIBRARY_TYPE_ERROR";

		public const string LICENSING_NOT_INITIALIZED_ERROR = "TSLicenseManager_LICENSING_NOT_INITIALIZED_ERROR";

		public const string MISSING_PROPERTY_ERROR = "TSLicenseManager_MISSING_PROPERTY_ERROR";

		///
		///	<summary> Returns the central server hostname. </summary>
		/// 
		///	<returns> The hostname.   
		///	  * @since 9.1 </returns>
		/// 
		public static string getCentralServerHostName()
		{
			return centralServerHost;
		}

		///
		/// <summary>Returns the feature set.</summary>
		/// 
		/// <returns>The feature set for this instance of the licensing system.
		/// 
		/// @since 9.1
		/// </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getFeatureSet()
		{
			return featureSetId == null ? null : featureSetId.getValue();
		}

		///
		///	<summary> Returns the license name. </summary>
		/// 
		///	<returns> The license name.
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getLicenseName()
		{
			string licenseName = null;
			if (licenseId != null)
			{
				licenseName = licenseId.getValue();
			}
			return licenseName;
		}

		
		///
		///	<summary> Returns the absolute path to the local license directory. </summary>
		/// 
		///	<returns> The local license directory.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		public static string getLocalLicenseDirectory()
		{
			return localLicenseDir;
		}

		///
		///	<summary> Returns the local server. </summary>
		/// 
		///	<returns> The local server.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSLocalLicenseServer getLocalServer()
		{
			TSLocalLicenseServer localLicenseServer;
			// While no thread has a session, every caller shares the single localServer; once any
			// session exists, the server is found through the current thread's session, so a
			// thread without one gets null and the exception below.
			if (sessionByThread.size() == 0)
			{
				localLicenseServer = localServer;
			}
			else
			{
				// sessionByThread is weak on the thread key, so the entry goes away with the
				// thread, and serverBySession is weak on the session key, so a server stays
				// reachable only while its session object is held.
				object sessionId = sessionByThread.get(Thread.currentThread());
				localLicenseServer = (TSLocalLicenseServer)serverBySession.get(sessionId);
			}

			// This exception is what every license check ends up with when no init method has run
			// for this thread or instance.
			if (localLicenseServer == null)
			{
				string str = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSLicenseManager_LICENSING_NOT_INITIALIZED_ERROR");
				throw new TSLicenseRuntimeException(str);
			}
			return localLicenseServer;
		}

		///
		/// <summary>Returns the path.</summary>
		/// 
		///	<returns> The path.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		public static string getPath()
		{
			return serverPath;
		}

		
		///
		/// <summary>Returns the port number.</summary>
		/// 
		///	<returns> The port number.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		public static int getPort()
		{
			return serverPort;
		}

		
		///
		///	<summary> Returns the protocol. </summary>
		/// 
		///	<returns> The protocol.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		public static string getProtocol()
		{
			return serverProtocol;
		}

		///
		/// <summary>Returns the password to use when passing through the proxy.</summary>
		/// 
		/// <returns>The password.
		/// 
		/// @since 9.1
		/// </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProxyPassword()
		{
			return java.lang.System.getProperty("http.proxyPassword");
		}

		
		///
		///	<summary> Returns hostname of the proxy. </summary>
		/// 
		///	<returns> The hostname of the proxy.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProxyServerName()
		{
			return java.lang.System.getProperty("http.proxyHost");
		}

		
		///
		///	<summary> Returns the port number of the proxy. </summary>
		/// 
		///	<returns> The port number, or 0 when it is not set or not a number.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getProxyServerPort()
		{
			// A missing, empty or non-numeric port gives 0.
			string str = java.lang.System.getProperty("http.proxyPort");
			if (str != null && java.lang.String.instancehelper_length(str) > 0)
			{
				try
				{
					return Integer.parseInt(str);
				}
				catch (NumberFormatException)
				{
					return 0;
				}
			}
			return 0;
		}

		
		///
		///	<summary> Returns the proxy username. </summary>
		/// 
		///	<returns> The username.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProxyUser()
		{
			return java.lang.System.getProperty("http.proxyUser");
		}

		
		///
		/// <summary>Indicates whether authentication is required for use of the specified proxy server.</summary>
		/// 
		/// <returns>True when the proxy server requires authentication.
		/// 
		/// @since 9.1
		/// </returns>
		///
		public static bool isProxyUseAuthentication()
		{
			return proxyAuthenticationRequired;
		}

		///
		/// <summary>Indicates whether there is a specified proxy server host.</summary>
		/// 
		/// <returns>True when a proxy is being used, and false when one is not used.
		/// 
		/// @since 9.1
		/// </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isUseProxy()
		{
			return java.lang.String.instancehelper_equals("true", java.lang.System.getProperty("proxySet"));
		}

		
		///
		///	<summary> Specify that the running application will check out a license and
		///	  * cache it for the duration of the program. This option should be used
		///	  * if a user launches many small jobs that do not last 
		///	  * very long because of the performance hit 
		///	  * associated with checking out a license each time a job is launched.
		///   
		///	  * @param b If true, license checkouts are cached. Otherwise
		///	  * the licensing system will not cache.
		///	  * @since 9.1 </summary>
		/// 
		public static void setCachingLicenses(bool b)
		{
			// The flag is only stored here; the shown code does not read it apart from
			// isCachingLicenses.
			int checkVar = b ? 1 : 0;
			cachingEnabled = checkVar != 0;
		}

		///
		/// <summary>Sets the proxy hostname and port number for this program.
		/// Set <code>str</code> to <code>null</code> to clear the current proxy server.</summary>
		/// 
		/// <param name="str">The proxy hostname.</param>
		/// <param name="i">The port number.
		/// 
		/// @since 9.1
		/// </param>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setProxy(string str, int i)
		{
			if (debugMode)
			{
				java.lang.System.err.println((new StringBuilder()).append("setProxy: ").append(str).append(" ").append(i).toString());
			}
			// A null or empty host clears both host and port; the port alone is never cleared.
			if (str == null || java.lang.String.instancehelper_equals(str, ""))
			{
				java.lang.System.getProperties().remove("http.proxyHost");
				java.lang.System.getProperties().remove("http.proxyPort");
			}
			else
			{
				java.lang.System.getProperties().setProperty("http.proxyHost", str);
				// The port is stored as decimal text, e.g. 8080 becomes "8080", which
				// getProxyServerPort parses back.
				java.lang.System.getProperties().setProperty("http.proxyPort", (new StringBuilder()).append("").append(i).toString());
			}
		}

		///
		/// <summary>
		/// Sets the proxy username and password for this program.
		/// Set <param name="str1"/> and <param name="str2"/> to <code>null</code>
		/// to clear the current proxy server.</summary>
		/// 
		/// <param name="str1">The proxy username.</param>
		/// <param name="str2">The proxy password.
		/// 
		/// @since 9.1
		/// </param>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setProxyAuthentication(string str1, string str2)
		{
			if (debugMode)
			{
				// The password itself is never printed, only "****" or "null".
				java.lang.System.err.println((new StringBuilder()).append("setProxyAuthentication: ").append(str1).append(" ").append(str2 == null ? "null" : "****").toString());
			}
			// Credentials are set only when the user is non-empty and the password is non-null;
			// otherwise the default authenticator and both properties are cleared.
			if (str1 == null || java.lang.String.instancehelper_equals(str1, "") || str2 == null)
			{
				Authenticator.setDefault(null);
				java.lang.System.getProperties().remove("http.proxyUser");
				java.lang.System.getProperties().remove("http.proxyPassword");
			}
			else
			{
				Authenticator.setDefault(new ProxyAuthenticator(str1, str2));
				java.lang.System.getProperties().setProperty("http.proxyUser", str1);
				java.lang.System.getProperties().setProperty("http.proxyPassword", str2);
			}
		}

		///
		/// <summary>Sets whether to authenticate against the proxy specified.</summary>
		/// 
		/// <param name="b">True when the proxy requires authentication, and false when it does not.
		/// 
		/// @since 9.1
		/// </param>
		/// 
		public static void setProxyRequiresAuthentication(bool b)
		{
			int checkVar = b ? 1 : 0;
			proxyAuthenticationRequired = checkVar != 0;
		}

		///
		/// <summary> Sets whether a proxy should be enabled.
		/// When there is no server, setting this to <code>true</code>
		/// will have no affect until a server is defined.</summary>
		/// 
		/// <param name="b">True when a proxy should be used, and false when not.
		/// 
		/// @since 9.1
		/// </param>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setUseProxy(bool b)
		{
			int checkVar = b ? 1 : 0;
			if (debugMode)
			{
				java.lang.System.err.println((new StringBuilder()).append("setUseProxy: ").append(checkVar != 0).toString());
			}
			// Both proxySet and http.proxySet are written; isUseProxy reads only proxySet.
			if (checkVar != 0)
			{
				java.lang.System.getProperties().setProperty("proxySet", "true");
				java.lang.System.getProperties().setProperty("http.proxySet", "true");
			}
			else
			{
				// Turning the proxy off also removes host and port, so turning it back on needs
				// setProxy again.
				java.lang.System.getProperties().remove("proxySet");
				java.lang.System.getProperties().remove("http.proxySet");
				java.lang.System.getProperties().remove("http.proxyHost");
				java.lang.System.getProperties().remove("http.proxyPort");
			}
		}

		
		///
		/// <summary> Loads initialization properties from "licensing.local.properties".   </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void LoadLocalProperties()
		{
			Properties properties = new Properties();
			File file;
			InputStream @is;
			try
			{
				// This looks in the working directory only; when no file is there, the copy next
				// to the class is read as a resource.
				file = new File("licensing.local.properties");
				if (file.exists())
				{
					@is = new FileInputStream("licensing.local.properties");
				}
				else
				{
					@is = ikvm.@internal.ClassLiteral<TSLicenseManager>.Value.getResourceAsStream("licensing.local.properties");
				}
				// A missing resource gives a null stream; the error then comes from
				// Properties.load rather than as a not-found message.
				properties.load(@is);
				InitFromProperties(properties);
			}
			catch (FileNotFoundException ex)
			{
				TSLicenseRuntimeException ex2 = new TSLicenseRuntimeException(ex.getMessage());
				ex2.setOriginalException(ex);
				throw ex2;
			}
			catch (IOException ex3)
			{
				TSLicenseRuntimeException ex2 = new TSLicenseRuntimeException(ex3.getMessage());
				ex2.setOriginalException(ex3);
				throw ex2;
			}
		}

		
		///
		///	<summary> Indicates whether the specified license feature is available. </summary>
		///   
		///	<param name="featureId"> The license feature to check.</param>
		///	<param name="flag"> Passed on to the local server.</param>
		///	<returns> True if the specified license feature is available; false otherwise.</returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsFeatureAvailable(TSFeatureID featureId, bool flag)
		{
			int checkVar = flag ? 1 : 0;
			return getLocalServer().isAvailable(featureId, checkVar != 0).isValid();
		}

		///
		/// <summary> Initializes the licensing system for a session and returns the session ID.
		/// 
		/// <p>If <code>sessionId</code> is null, this method creates 
		/// a session ID based on the current time.</p>
		/// </summary>
		///   
		/// <param name="sessionId"> 
		///	A <seealso cref="com.soldetro.licensing.TSSessionID"/> object that represents an existing session, or null.
		///	  * 
		///	  * </param>
		/// <returns> A <seealso cref="com.soldetro.licensing.TSSessionID"/> object that represents the session. </returns>
		/// <exception cref="TSLicenseRuntimeException"> Thrown if there is an error attempting to read a license. </exception>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static TSSessionID InitSession(TSSessionID sessionId)
		{
			loadProperties(ikvm.@internal.ClassLiteral<TSLicenseManager>.Value);
			if (sessionId == null)
			{
				// A null session gets an id built from the current time in milliseconds; two
				// sessions started in the same millisecond get equal ids.
				sessionId = new TSSessionID((new StringBuilder()).append("").append(java.lang.System.currentTimeMillis()).toString());
			}
			TSLocalLicenseServer localLicenseServer = new TSLocalLicenseServer();
			localLicenseServer.updateLocalServerParameters();
			// Same rule as in EnsureLocalServer: the central server is configured only when
			// protocol, host and path are all non-null.
			if (serverProtocol != null && centralServerHost != null && serverPath != null)
			{
				localLicenseServer.setCentralServer(serverProtocol, centralServerHost, serverPort, serverPath);
			}
			// The session must be registered before the built-in key is added, since
			// AddDeploymentLicense finds the server through the current thread's session.
			RegisterSession(sessionId, localLicenseServer);
			updateLicensing(sessionId);
			// The key is added only when DEPLOYMENT_LICENSE does not have 34 characters, which is
			// the length of the constant as declared; a built-in key of exactly 34 characters is
			// never added here.
			if (java.lang.String.instancehelper_length(DEPLOYMENT_LICENSE) != 34)
			{
				AddDeploymentLicense(DEPLOYMENT_LICENSE);
			}
			return sessionId;
		}

		///
		/// <summary>Associates the session with the current thread and with the given local server.</summary>
		///   
		/// <param name="sessionId">The session.</param>
		/// <param name="server">The local server object.</param>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RegisterSession(TSSessionID sessionId, TSLocalLicenseServer server)
		{
			sessionByThread.put(Thread.currentThread(), sessionId);
			serverBySession.put(sessionId, server);
		}

		/// 
		///	<summary> Initializes the licensing system using the specified license key.
		///   
		///	  * @param licenseKey The license key.
		///	  * @throws com.soldetro.licensing.TSLicenseRuntimeException If there is an error reading a license.
		///	  * 
		///	  * @since 9.1 </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InitWithLicense(string licenseKey)
		{
			if (licenseKey == null)
			{
				throw new TSLicensingConfigurationException("License is not specified.");
			}
			localServer = new TSLocalLicenseServer();
			localServer.updateLocalServerParameters();
			// The server is stored under instanceId, which may be null; EnsureLocalServer looks it
			// up with the same key.
			serverBySession.put(instanceId, localServer);
			AddDeploymentLicense(licenseKey);
		}

		///
		/// <summary> Initializes the licensing system using the specified license and settings.
		/// The local license directory is set beneath the user's home directory.
		/// When the home directory cannot be read, license caching is turned off.
		///   
		/// @since 9.1 </summary>
		///   
		/// <param name="protocol">The protocol.</param>
		/// <param name="host">The central server hostname.</param>
		/// <param name="port">The port number.</param>
		/// <param name="path">The path; an empty path keeps the default.</param>
		/// <param name="licenseName">The license name.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InitWithServer(string protocol, string host, int port, string path, string licenseName)
		{
			if (licenseName == null)
			{
				throw new TSLicenseRuntimeException("Cannot initialize licensing system with null licenseName field.");
			}
			licenseId = new TSLicenseID(licenseName);
			serverProtocol = protocol;
			centralServerHost = host;
			serverPort = port;
			// An empty path keeps the default service name; a null path is stored as null, which
			// then stops the central server from being configured.
			if (!java.lang.String.instancehelper_equals(path, ""))
			{
				serverPath = path;
			}
			try
			{
				// If reading user.home is denied, the local license directory stays unset and
				// caching is turned off.
				string userHome = java.lang.System.getProperty("user.home");
				// For example, a home of /home/u gives /home/u/.soldetrosoftware.
				localLicenseDir = (new StringBuilder()).append(userHome).append("/.soldetrosoftware").toString();
			}
			catch (SecurityException)
			{
				setCachingLicenses(false);
			}
			localServer = new TSLocalLicenseServer();
			localServer.updateLocalServerParameters();
			serverBySession.put(instanceId, localServer);
			licensingInitialized = true;
			// The same 34-character length test as in InitSession decides whether the built-in key
			// is added, after licensingInitialized is already set.
			if (java.lang.String.instancehelper_length(DEPLOYMENT_LICENSE) != 34)
			{
				AddDeploymentLicense(DEPLOYMENT_LICENSE);
			}
		}

		///
		/// <summary> Makes sure a local server exists for this instance and adds the
		/// deployment license when one is built in.</summary>
		///   
		///	<param name="properties"> Properties containing initialization parameters.</param>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InitFromProperties(Properties properties)
		{
			EnsureLocalServer();
			// As in InitSession, the built-in key is added only when its length differs from 34.
			if (java.lang.String.instancehelper_length(DEPLOYMENT_LICENSE) != 34)
			{
				AddDeploymentLicense(DEPLOYMENT_LICENSE);
			}
		}

		///
		/// <summary> Restricts licenses to standalone licenses for the licensing system.
		/// If a license has restrictions that need a license server,
		/// then this method throws a TSLicenseRuntimeException.
		/// 
		/// @since 9.1 </summary>
		///   
		/// <param name="tsl">The license to check.</param>
		/// <exception cref="TSLicenseRuntimeException">If the license is not standalone.</exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "com.soldetro.licensing.TSLicenseRuntimeException" })]
		public static void assertLicenseStandalone(TSLicense tsl)
		{
			Iterator iterator = tsl.getRestrictions().iterator();
			while (true)
			{
				object o;
				if (!iterator.hasNext())
				{
					break;
				}
				o = iterator.next();
				// Any one of these four restriction kinds makes the license non-standalone, the
				// same set that isLicenseStandalone checks.
				if (o is NamedUserFeatureRestriction || o is HostLockedRestriction || o is ConcurrentUsageLicense || o is SimultaneousInstancesRestriction)
				{
					throw new TSLicenseRuntimeException("This application uses a license key that requires Contoso Licensing. Make sure your license server is running.");
				}
			}
		}

		///
		/// <summary>Throws a TSLicenseRuntimeException when the libraries are of the wrong type for this call.</summary>
		///   
		/// <exception cref="TSLicenseRuntimeException">Always.
		/// 
		/// @since 9.1</exception>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ThrowWrongLibraryType()
		{
			throw new TSLicenseRuntimeException("Error: Invalid library type. The software you are attempting to run is not compatible with the deployment libraries.");
		}

		///
		/// <summary> Adds a deployment license to local server.    </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining), Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synchronized)]
		private static void AddDeploymentLicense(string licenseKey)
		{
			Class cas = ikvm.@internal.ClassLiteral<TSLicenseManager>.Value;

			// The lock is taken on the class object, the same monitor used by the Synchronized
			// modifier.
			System.Threading.Monitor.Enter(cas);
			try
			{
				TSLicense tSLicense = new TSLicense();
				string xml;
				LicenseDocument licenseDocument;
				try
				{
					// The key is a compressed license document; any failure while uncompressing,
					// parsing or loading is rethrown as TSLicenseRuntimeException with the cause's
					// message.
					xml = TSCompress.uncompress(licenseKey);
					licenseDocument = new LicenseDocument(new StringReader(xml));
					licenseDocument.SetLicense(tSLicense);
					licenseDocument.Load();
					tSLicense.setServerCopy(false);
				}
				catch (System.Exception caught)
				{
					// Exceptions that are not mapped to java.lang.Exception are rethrown
					// unchanged.
					Exception ex = ByteCodeHelper.MapException<Exception>(caught, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					throw new TSLicenseRuntimeException((new StringBuilder()).append("Could not read license: ").append(ex.getMessage()).toString());
				}
				// A license with named user, host locked, concurrent or simultaneous instance
				// restrictions is rejected before it reaches the local server.
				assertLicenseStandalone(tSLicense);
				// The license is stored under the current licenseId, which is null unless
				// InitWithServer ran first.
				getLocalServer().addLicensedApplication(licenseId, tSLicense);
				// After a built-in key is added, the local server is put offline and no central
				// server is used.
				getLocalServer().setOffline(true);
				getLocalServer().setCentralServerReachable(false);
			}
			finally
			{
				System.Threading.Monitor.Exit(cas);
			}
		}

		///
		/// <summary> Checks that the library type matches the license type.
		/// 
		/// <p>Throws an exception if the license does not cover the distribution type of these libraries.</p>
		/// 
		/// @since 9.1 </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ValidateLibraryType()
		{
			int num = 0;
			// licenseVerified is set before checkLicense("BASE") so the nested check skips
			// validation; it is reset to the real outcome at the end.
			licenseVerified = true;
			if (checkLicense("BASE"))
			{
				TSFeatureID tSFeatureID;
				if (java.lang.String.instancehelper_equals(distributionType, "DEPLOYMENT_DISTRIBUTION"))
				{
					tSFeatureID = deploymentFeature;
				}
				else
				{
					tSFeatureID = developmentFeature;
				}
				// The matching distribution feature is asked for first with false and, only if
				// that fails, with true; both failing is reported as the wrong library type.
				num = (IsFeatureAvailable(tSFeatureID, false) ? 1 : 0);
				if (num == 0)
				{
					if (IsFeatureAvailable(tSFeatureID, true))
					{
						num = 1;
					}
					else
					{
						licenseVerified = false;
						string message = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSLicenseManager_WRONG_LIBRARY_TYPE_ERROR");
						string libraryType;
						string licenseType;
						// The message names the library type from getDistributionType() and the
						// license type as the other one, e.g. Deployment libraries with a
						// Development license.
						if (java.lang.String.instancehelper_equals(getDistributionType(), "DEVELOPMENT_DISTRIBUTION"))
						{
							libraryType = "Development";
							licenseType = "Deployment";
						}
						else
						{
							libraryType = "Deployment";
							licenseType = "Development";
						}
						message = TSLicensingUtils.replace(message, "%LibraryTypePlaceHolder%", libraryType);
						message = TSLicensingUtils.replace(message, "%LicenseTypePlaceHolder%", licenseType);
						throw new TSLicenseRuntimeException(message);
					}
				}
			}
			// When BASE itself is not available, num stays 0, so the result is false and
			// licenseVerified ends false, and the next valid check validates again.
			licenseVerified = num != 0;
			return num != 0;
		}

		///
		///	<summary> Returns the directory of the class path entry that contains the given name,
		///	  * or else the working directory, ending with a separator. The result is cached.
		///	  * </summary>
		///	  * <returns> The directory, or null.</returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetClassPathDirectory(string name)
		{
			if (name == null)
			{
				return null;
			}
			// The first result is cached for all later calls, whatever name they pass.
			if (classPathDirectory != null)
			{
				return classPathDirectory;
			}
			string classPath = java.lang.System.getProperty("java.class.path");
			if (classPath == null)
			{
				return null;
			}
			// The class path is searched in lower case, so name must be lower case to match; an
			// empty name matches at index 0.
			int num = java.lang.String.instancehelper_indexOf(java.lang.String.instancehelper_toLowerCase(classPath), name);
			// num2 is the start of the class path entry holding the match, one past the preceding
			// path separator, or 0 when there is none.
			int num2 = java.lang.String.instancehelper_lastIndexOf(classPath, File.pathSeparator, num) + 1;
			// Only a match inside an entry yields a directory; the text before the match, without
			// its last character, is kept.
			if (num > num2)
			{
				classPathDirectory = java.lang.String.instancehelper_substring(classPath, num2, num - 1);
				if (debugMode)
				{
					java.lang.System.err.println((new StringBuilder()).append("Received the classpath: ").append(classPathDirectory).toString());
				}
			}
			else
			{
				// Otherwise the working directory is used.
				classPathDirectory = java.lang.System.getProperty("user.dir");
				if (debugMode)
				{
					java.lang.System.err.println((new StringBuilder()).append("Got the user.dir: ").append(classPathDirectory).toString());
				}
			}
			if (classPathDirectory != null)
			{
				// A separator is appended so callers can add a file name directly.
				classPathDirectory = (new StringBuilder()).append(classPathDirectory).append(File.separator).toString();
			}
			return classPathDirectory;
		}

		///
		/// <summary>Indicates whether the license for the specified feature can be checked out.</summary>
		///   
		///	<param name="str"> The license feature to check for availability.
		///	  * 
		///	  * </param>
		///	<returns> True when the requested feature is available and false when is it not.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool checkLicense(string str)
		{
			new TSLicenseCheckResult();
			int num = 0;
			int num2 = 1;
			TSLicenseCheckResult tSLicenseCheckResult;
			try
			{
				tSLicenseCheckResult = getLocalServer().isAvailable(new TSFeatureID(str), false);
				// The library type is checked only once, on the first valid result;
				// ValidateLibraryType sets licenseVerified first, so its own call to
				// checkLicense("BASE") does not recurse back into it.
				if (!licenseVerified && tSLicenseCheckResult.isValid())
				{
					int num3 = (ValidateLibraryType() ? 1 : 0);
					tSLicenseCheckResult.setValid(num3 != 0 && tSLicenseCheckResult.isValid() ? true : false);
				}
			}
			catch (TSLicenseRuntimeException ex)
			{
				// num2 = 0 makes the call return false; num = 1 marks that the handler was already
				// told, so it is not called a second time below.
				num2 = 0;
				if (errorHandler != null)
				{
					errorHandler.licensingErrorOccurred(str, ex.getMessage());
					num = 1;
					tSLicenseCheckResult = new TSLicenseCheckResult();
					tSLicenseCheckResult.setValid(false);
				}
				else
				{
					// Without a registered handler the exception reaches the caller instead of a
					// false result.
					throw;
				}
			}
			if (num2 != 0)
			{
				num2 = (tSLicenseCheckResult.isValid() ? 1 : 0);
				// An invalid result that did not throw is reported to the handler once, with the
				// server's message.
				if (num2 == 0 && errorHandler != null && num == 0)
				{
					errorHandler.licensingErrorOccurred(str, tSLicenseCheckResult.getMessage());
				}
			}
			return num2 != 0;
		}

		///
		/// <summary>Checks the status of the specified license feature. The method
		/// throws a <code>TSLicenseRuntimeException</code> if there is any
		/// problem checking out the license.</summary>
		///   
		///	<param name="tsfid"> object the name of a feature for which a license will be requested.
		///	  * 
		///	  * </param>
		/// <exception cref="TSLicenseRuntimeException">If there is an error reading a license.
		/// 
		/// @since 9.1</exception>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void checkLicenseException(TSFeatureID tsfid)
		{
			checkLicenseException(tsfid, false);
		}

		///
		/// <summary> Checks the status of the specified license feature. The method
		/// throws a <code>TSLicenseRuntimeException</code> if the license is not available.
		/// 
		/// @since 9.1 </summary>
		///   
		/// <param name="tsfid">The feature for which a license will be requested.</param>
		/// <param name="b">Passed on to the local server.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void checkLicenseException(TSFeatureID tsfid, bool b)
		{
			int checkVar = b ? 1 : 0;
			TSLicenseCheckResult tSLicenseCheckResult = getLocalServer().isAvailable(tsfid, checkVar != 0);
			// Like checkLicense, the first valid result also triggers the one-time library type
			// check, and a failed type check makes this throw.
			if (!licenseVerified && tSLicenseCheckResult.isValid())
			{
				int num = (ValidateLibraryType() ? 1 : 0);
				tSLicenseCheckResult.setValid(num != 0 && tSLicenseCheckResult.isValid() ? true : false);
			}
			// This method never uses the error handler; an invalid result always becomes an
			// exception.
			if (!tSLicenseCheckResult.isValid())
			{
				if (debugMode)
				{
					java.lang.System.err.println(tSLicenseCheckResult.getMessage());
				}
				throw new TSLicenseRuntimeException(tSLicenseCheckResult.getMessage());
			}
		}

		///
		/// <summary> Looks up the local server of this instance and creates and registers
		/// one when there is none.
		/// 
		/// @since 9.1 </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void EnsureLocalServer()
		{
			// An existing server for instanceId is reused, so calling an init method twice keeps
			// the first server and its settings.
			localServer = (TSLocalLicenseServer)serverBySession.get(instanceId);
			if (localServer == null)
			{
				localServer = new TSLocalLicenseServer();
				localServer.updateLocalServerParameters();
				// The central server is set only when protocol, host and path are all known; the
				// port is used as stored, 0 if never set.
				if (serverProtocol != null && centralServerHost != null && serverPath != null)
				{
					localServer.setCentralServer(serverProtocol, centralServerHost, serverPort, serverPath);
				}
				serverBySession.put(instanceId, localServer);
			}
		}

		///
		/// <summary> Returns the directory in which the local properties file is looked for.
		/// 
		/// @since 9.1 </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetPropertiesDirectory()
		{
			return GetClassPathDirectory("");
		}

		///
		/// <summary>Returns the distribution type.</summary>
		/// 
		/// <returns>The distribution type.
		/// 
		/// @since 9.1
		/// </returns>
		/// 
		public static string getDistributionType()
		{
			return distributionType;
		}

		///
		/// <summary> Initializes the licensing system and returns the session ID.
		/// 
		/// <p>This method is required when using the libraries in a server environment.
		/// </p>
		///   
		///	  * @param tssid An existing session, or null.
		///	  * @return A <seealso cref="com.soldetro.licensing.TSSessionID"/> object which represents the session.
		///	  * @exception TSLicenseRuntimeException If there is an error reading a license.
		///	  * @since 9.1 </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSSessionID initJSPLicensing(TSSessionID tssid)
		{
			return InitSession(tssid);
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void initTSSLicensing(InputStream @is)
		{
			Properties properties = null;
			try
			{
				properties = new Properties();
				properties.load(@is);
				initTSSLicensing(properties);
			}
			catch (IOException ex)
			{
				// A read failure is passed to the handler when one is registered; otherwise it is
				// wrapped and thrown.
				if (errorHandler != null)
				{
					errorHandler.licensingErrorOccurred(ex.getMessage());
				}
				else
				{
					TSLicenseRuntimeException ex2 = new TSLicenseRuntimeException(ex.getMessage());
					ex2.setOriginalException(ex);
					throw ex2;
				}
			}
		}

		
		/// <summary>Initializes the licensing system with the given <code>properties</code></summary>
		///   
		///	<param name="properties"> The properties to initialize the licensing system with. 
		///	  * 
		///	  * </param>
		/// <exception cref="TSLicenseRuntimeException">Wrapper around RuntimeExceptions and IOExceptions.
		/// 
		/// @since 9.1</exception>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void initTSSLicensing(Properties properties)
		{
			TSILicenseManager.loadProperties(properties);
			try
			{
				// Development libraries refuse every initTSSLicensing call.
				if (java.lang.String.instancehelper_equals(distributionType, "DEVELOPMENT_DISTRIBUTION"))
				{
					ThrowWrongLibraryType();
				}
				else
				{
					// A null properties object means the settings come from the local properties
					// file instead.
					if (properties == null)
					{
						LoadLocalProperties();
					}
					else
					{
						InitFromProperties(properties);
					}
				}
			}
			catch (System.Exception caught)
			{
				// Only runtime exceptions go to the handler; other exceptions are rethrown
				// unchanged.
				RuntimeException ex = ByteCodeHelper.MapException<RuntimeException>(caught, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				if (errorHandler != null)
				{
					errorHandler.licensingErrorOccurred(ex.getMessage());
				}
				else
				{
					throw;
				}
			}
		}

		///
		/// <summary> Loads licensing properties from the given stream.</summary>
		/// 
		/// <param name="is">The stream to read the properties from.</param>
		/// <exception cref="TSLicenseRuntimeException">If the properties cannot be read.</exception>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void loadProperties(InputStream @is)
		{
			Properties properties = new Properties();
			try
			{
				properties.load(@is);
				TSILicenseManager.loadProperties(properties);
			}
			catch (IOException ex)
			{
				TSLicenseRuntimeException ex2 = new TSLicenseRuntimeException((new StringBuilder()).append("Bad property reference. ").append(ex.getMessage()).toString());
				ex2.setOriginalException(ex);
				throw ex2;
			}
		}

		/// <summary>
		/// Initializes the licensing system as early as possible.
		/// 
		/// <p>The licensing system looks for the file <code>licensing.local.properties</code>
		/// in the working directory. If it exists and can be read, the properties stored in it
		/// are used; otherwise the file is loaded as a resource.</p>
		/// 
		/// @since 9.1 </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void initTSSLicensing()
		{
			// The properties file is looked for in the class path directory or the working
			// directory, before falling back to the resource.
			File file = new File(GetPropertiesDirectory(), "licensing.local.properties");
			if (file.exists() && file.canRead())
			{
				try
				{
					initTSSLicensing(new FileInputStream(file));
				}
				catch (FileNotFoundException ex)
				{
					if (errorHandler != null)
					{
						errorHandler.licensingErrorOccurred(ex.getMessage());
					}
					else
					{
						TSLicenseRuntimeException ex2 = new TSLicenseRuntimeException(ex.getMessage());
						ex2.setOriginalException(ex);
						throw ex2;
					}
				}
			}
			else
			{
				initTSSLicensing(ikvm.@internal.ClassLiteral<TSLicenseManager>.Value.getResourceAsStream("licensing.local.properties"));
			}
		}

		///
		/// <summary> Initializes the licensing system using the specified license key.
		/// Development libraries reject this call.</summary>
		///   
		///	<param name="str"> The license key.</param>
		/// <exception cref="TSLicenseRuntimeException">If there is an error reading a license.
		/// 
		/// @since 9.1</exception>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void initTSSLicensing(string str)
		{
			if (java.lang.String.instancehelper_equals(distributionType, "DEVELOPMENT_DISTRIBUTION"))
			{
				ThrowWrongLibraryType();
			}
			else
			{
				InitWithLicense(str);
			}
		}

		///
		/// <summary>
		/// Attempts to initialize the licensing system using the specified license and settings. 
		/// Development libraries reject this call.</summary>
		///   
		///	  * <param name="str1">The protocol.</param>
		///	  * <param name="str2">The central server hostname.</param>
		///	  * <param name="i">The port number.</param>
		///	  * <param name="str3">The path.</param>
		///	  * <param name="str4">The license name.</param>
		/// <exception cref="TSLicenseRuntimeException">If there is an error reading a license.
		/// 
		/// @since 9.1</exception>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void initTSSLicensing(string str1, string str2, int i, string str3, string str4)
		{
			if (java.lang.String.instancehelper_equals(distributionType, "DEVELOPMENT_DISTRIBUTION"))
			{
				ThrowWrongLibraryType();
			}
			else
			{
				InitWithServer(str1, str2, i, str3, str4);
			}
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeLicensingSafely()
		{
			File propertiesFile = new File(GetPropertiesDirectory(), "licensing.local.properties");
			// When the file is missing or unreadable, the resource copy is used with no fallback
			// of its own.
			if (!propertiesFile.exists() || !propertiesFile.canRead())
			{
				initTSSLicensing(ikvm.@internal.ClassLiteral<TSLicenseManager>.Value.getResourceAsStream("licensing.local.properties"));
				return;
			}
			try
			{
				initTSSLicensing(new FileInputStream(propertiesFile));
			}
			catch (FileNotFoundException notFound)
			{
				if (errorHandler == null)
				{
					TSLicenseRuntimeException wrapped = new TSLicenseRuntimeException(notFound.getMessage());
					wrapped.setOriginalException(notFound);
					throw wrapped;
				}
				errorHandler.licensingErrorOccurred(notFound.getMessage());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeLicensingSafely(string str)
		{
			try
			{
				// This overload rejects deployment libraries, the opposite of
				// initTSSLicensing(string).
				if (java.lang.String.instancehelper_equals(distributionType, "DEPLOYMENT_DISTRIBUTION"))
				{
					ThrowWrongLibraryType();
				}
				else
				{
					InitWithLicense(str);
				}
			}
			catch (System.Exception caught)
			{
				RuntimeException ex = ByteCodeHelper.MapException<RuntimeException>(caught, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				if (errorHandler != null)
				{
					errorHandler.licensingErrorOccurred(ex.getMessage());
				}
				else
				{
					throw;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeLicensingSafely(string str1, string str2, int i, string str3, string str4)
		{
			try
			{
				// This overload also rejects deployment libraries.
				if (java.lang.String.instancehelper_equals(distributionType, "DEPLOYMENT_DISTRIBUTION"))
				{
					ThrowWrongLibraryType();
				}
				else
				{
					InitWithServer(str1, str2, i, str3, str4);
				}
			}
			catch (System.Exception caught)
			{
				RuntimeException ex = ByteCodeHelper.MapException<RuntimeException>(caught, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				if (errorHandler != null)
				{
					errorHandler.licensingErrorOccurred(ex.getMessage());
				}
				else
				{
					throw;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeLicensingSafely(InputStream @is)
		{
			Properties properties = null;
			try
			{
				properties = new Properties();
				properties.load(@is);
				initTSSLicensing(properties);
			}
			catch (IOException ex)
			{
				// Unlike initTSSLicensing(InputStream), a read failure here is always thrown, even
				// when a handler is registered.
				TSLicenseRuntimeException ex2 = new TSLicenseRuntimeException(ex.getMessage());
				ex2.setOriginalException(ex);
				throw ex2;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeLicensingSafely(Properties p)
		{
			TSILicenseManager.loadProperties(p);
			try
			{
				// Deployment libraries are rejected here, the opposite of
				// initTSSLicensing(Properties).
				if (java.lang.String.instancehelper_equals(distributionType, "DEPLOYMENT_DISTRIBUTION"))
				{
					ThrowWrongLibraryType();
				}
				else
				{
					if (p == null)
					{
						LoadLocalProperties();
					}
					else
					{
						InitFromProperties(p);
					}
				}
			}
			catch (System.Exception caught)
			{
				RuntimeException ex = ByteCodeHelper.MapException<RuntimeException>(caught, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				if (errorHandler != null)
				{
					errorHandler.licensingErrorOccurred(ex.getMessage());
				}
				else
				{
					throw;
				}
			}
		}

		///
		/// <summary> Initializes the licensing system for a new session and
		/// returns the session ID.</summary>
		///	  * <returns> A session ID object. 
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSSessionID initJSPLicensing()
		{
			return initJSPLicensing(null);
		}

		///
		/// <summary>
		/// Indicates whether the specified license feature is available.</summary>
		///   
		/// <param name="tsfid">The feature to check.</param>
		/// <returns>True when the license is available, and false when it is not.
		/// 
		/// @since 9.1</returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool checkLicense(TSFeatureID tsfid)
		{
			TSLicenseCheckResult tsle = new TSLicenseCheckResult();

			int num = 0;
			int num2 = 1;
			try
			{
				tsle = getLocalServer().isAvailable(tsfid, false);
				if (!licenseVerified && tsle.isValid())
				{
					int num3 = ValidateLibraryType() ? 1 : 0;
					tsle.setValid(num3 != 0 && tsle.isValid() ? true : false);
				}
			}
			catch (TSLicenseRuntimeException ex)
			{
				// The handler has been called and num set, so the invalid result below is not
				// reported twice.
				num2 = 0;
				if (errorHandler != null)
				{
					errorHandler.licensingErrorOccurred(tsfid.getValue(), ex.getMessage());
					num = 1;
				}
				else
				{
					throw;
				}
			}
			if (num2 != 0)
			{
				num2 = (tsle.isValid() ? 1 : 0);
				if (num2 == 0 && errorHandler != null && num == 0)
				{
					errorHandler.licensingErrorOccurred(tsfid.getValue(), tsle.getMessage());
				}
			}
			return num2 != 0;
		}

		///
		/// <summary>
		/// Indicates whether the license for the specified feature can be checked out.
		/// </summary>
		///   
		/// <param name="tsfid">The license feature to check for availability.</param>
		/// <param name="tslcr">The returned value.
		/// 
		/// @since 9.1 </param>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void checkLicense(TSFeatureID tsfid, TSLicenseCheckResult tslcr)
		{
			new TSLicenseCheckResult();
			int num = 0;
			try
			{
				TSLicenseCheckResult tSLicenseCheckResult = getLocalServer().isAvailable(tsfid, false);
				tslcr.setMessage(tSLicenseCheckResult.getMessage());
				tslcr.setValid(tSLicenseCheckResult.isValid());
				if (!licenseVerified && tslcr.isValid())
				{
					int num2 = ValidateLibraryType() ? 1 : 0;
					tslcr.setValid(num2 != 0 && tslcr.isValid() ? true : false);
				}
			}
			catch (TSLicenseRuntimeException ex)
			{
				if (errorHandler != null)
				{
					errorHandler.licensingErrorOccurred(tsfid.getValue(), ex.getMessage());
					num = 1;
					// The new object only replaces the local reference; the caller's tslcr keeps
					// whatever was set before the exception.
					tslcr = new TSLicenseCheckResult();
					tslcr.setValid(false);
					tslcr.setMessage(ex.getMessage());
				}
				else
				{
					throw;
				}
			}
			// With a handler present, a failure is reported once: either from the exception above
			// or from the invalid result here.
			bool flag = tslcr.isValid();
			if (!flag && errorHandler != null && num == 0)
			{
				errorHandler.licensingErrorOccurred(tsfid.getValue(), tslcr.getMessage());
			}
		}

		///
		/// <summary> Sets the name of the requesting process operator.   </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setUserName(string str)
		{
			namedUserId = new TSNamedUserID(str);
		}

		///
		/// <summary>
		/// Indicates whether a username and password have been specified for use with the proxy server.</summary>
		///   
		/// <returns> False if nothing is specified, and true if either a username or password
		///	  * is specified.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isProxyAuthenticationInitialized()
		{
			// True when either the user or the password property is set.
			return (java.lang.System.getProperty("http.proxyUser") == null && java.lang.System.getProperty("http.proxyPassword") == null) ? false : true;
		}

		///
		/// <summary>Sets the name of the feature set to check out when requesting a license. This
		/// feature set must be defined in the central server in order to check out a
		/// license using this feature set.</summary>
		///   
		/// <param name="str">The name of the feature set.
		/// 
		/// @since 9.1
		/// </param>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setFeatureSetName(string str)
		{
			featureSetId = new TSFeatureSetID(str);
		}

		///
		/// <summary>Indicates whether this is a deployment system.</summary>
		/// 
		/// <returns>True when this is a deployment system and false when it is not.
		/// 
		/// @since 9.1
		/// </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isDeploymentDistribution()
		{
			return java.lang.String.instancehelper_equals(distributionType, "DEPLOYMENT_DISTRIBUTION");
		}

		///
		/// <summary>Indicates whether this is a caching license.</summary>
		/// 
		/// <returns>True when the running application is caching a license for the duration of the program
		/// and false when it is not.</returns>
		/// 
		public static bool isCachingLicenses()
		{
			return cachingEnabled;
		}

		///
		/// <summary>Indicates whether the local license server contains a licensed application that
		/// is stand alone.</summary>
		/// 
		/// <returns>True if the local license server contains a licensed application and that
		/// licensed application is standalone.</returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isActiveLicenseStandAlone()
		{
			return TSILicenseManager.getLocalServer().isLicenseStandAlone();
		}

		///
		/// <summary>Checks the status of the specified license feature. The method throws a
		/// <code>TSLicenseRuntimeException</code>, if there is any problem
		/// getting the license.</summary>
		///   
		/// <param name="tsfid">The name of a feature for which a license will be requested.
		/// 
		/// @since 9.1
		/// </param>
		/// <exception cref="TSLicenseRuntimeException">If there is an error reading a license.
		/// @deprecated Replaced by method checkLicenseException</exception>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void checkLicenseExit(TSFeatureID tsfid)
		{
			checkLicenseException(tsfid);
		}

		///
		/// <summary> Sets a custom error handler class
		/// that extends from <seealso cref="com.soldetro.licensing.client.TSLicensingErrorHandler"/>.
		/// 
		/// <p>If it is not set, or set to null, the licensing system throws
		/// the error if it encounters an exception.
		/// If an error handler exists, it is called
		/// to deal with licensing errors.</p>
		///   
		/// @since 9.1 </summary>
		///   
		/// <param name="tsleh">The error handler.</param>
		public static void registerErrorHandler(TSLicensingErrorHandler tsleh)
		{
			errorHandler = tsleh;
		}

		
		public static TSLicensingErrorHandler getErrorHandler()
		{
			return errorHandler;
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isLicenseStandalone(TSLicense tsl)
		{
			bool flag = true;
			Iterator iterator = tsl.getRestrictions().iterator();
			while (true)
			{
				// The loop stops at the first restriction that needs a server; an empty
				// restriction list counts as standalone.
				if (!iterator.hasNext() || !flag)
				{
					break;
				}
				object o = iterator.next();
				if (o is NamedUserFeatureRestriction)
				{
					flag = false;
				}
				if (o is HostLockedRestriction)
				{
					flag = false;
				}
				if (o is ConcurrentUsageLicense)
				{
					flag = false;
				}
				if (o is SimultaneousInstancesRestriction)
				{
					flag = false;
				}
			}
			return flag;
		}

		
		/// <summary> Attempts to register an username on the local license server for use with
		/// feature sets. Call this method only when using a named user license server.   </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void registerUserName()
		{
			// Registration happens only when the feature named like the feature set is not
			// available; localServer must already exist.
			TSLicenseCheckResult tSLicenseCheckResult = localServer.isAvailable(new TSFeatureID(featureSetId.getValue()), false);
			if (!tSLicenseCheckResult.isValid())
			{
				localServer.registerUser();
			}
		}

		
		/// <summary>
		/// Attempts to register the host on the local license 
		/// server for use with feature sets.
		/// 
		/// <p>Call this method only when using a named user license server.</p>
		/// </summary>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void registerHostid()
		{
			TSLicenseCheckResult tSLicenseCheckResult = localServer.isAvailable(new TSFeatureID(featureSetId.getValue()), false);
			if (!tSLicenseCheckResult.isValid())
			{
				localServer.registerHost();
			}
		}

		
		/// <summary> Returns the user name of the running process operator.
		/// 
		/// <p>When the user name is not set, this method returns <code>null</code>.</p>
		///	  * </summary>
		///	  * <returns> The username.
		///	  * 
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getUserName()
		{
			return namedUserId == null ? null : namedUserId.getValue();
		}

		
		///
		///	<summary> Gets the host system ID.
		///   
		///	  * <p>Returns null when the host ID is not specified, and there was an error computing it.</p></summary>
		///	  * <returns>The host system ID.
		///	  * @since 9.1 </returns>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getHostid()
		{
			try
			{
				// The host id is computed once and then reused; a security exception while
				// computing it gives null.
				if (hostId == null)
				{
					hostId = new TSHostID(HostIdExtractor.GetHostId());
				}
			}
			catch (SecurityException)
			{
				return null;
			}
			return hostId.getValue();
		}

		///
		///	<summary> Turns the output of debug information to the standard error stream on or off.
		///	  * </summary>
		///	  * <param name="b">True to output debug information.
		///	  * </param>
		/// 
		public static void setDebug(bool b)
		{
			int checkVar = b ? 1 : 0;
			debugMode = checkVar != 0;
		}

		///
		/// <summary>
		/// Loads the licensing properties from the file passed in <param name="f"/>.
		///	  * </summary>
		///	  * <param name="f"> The file system location to the properties file.
		///	  * 
		///	  * </param>
		/// <exception cref="TSLicenseRuntimeException">If the file cannot be read.
		/// 
		/// @since 9.1</exception>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void loadProperties(File f)
		{
			// A null or unreadable file throws; the message includes the file, or "null".
			if (f != null && f.canRead())
			{
				try
				{
					loadProperties(new FileInputStream(f));
				}
				catch (FileNotFoundException ex)
				{
					TSLicenseRuntimeException ex2 = new TSLicenseRuntimeException((new StringBuilder()).append("Bad property file. ").append(ex.getMessage()).toString());
					ex2.setOriginalException(ex);
					throw ex2;
				}
				return;
			}
			throw new TSLicenseRuntimeException((new StringBuilder()).append("Can't read property file. ").append(f).toString());
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void loadProperties(Class c)
		{
			TSILicenseManager.loadProperties(c);
		}

		///
		///	<summary> Updates the session ID for the current session to a new session ID. 
		///   
		///	  * <p>To revert back to a default licensing session, 
		///	  * use this method and pass in <code>null</code>.</p>
		///	  * </summary>
		///	  * <param name="tssid"> The new session ID.
		///	  * @since 9.1 </param>
		/// 
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void updateLicensing(TSSessionID tssid)
		{
			// Only the thread's session entry changes; a null id makes getLocalServer find no
			// server for this thread unless serverBySession holds one under null.
			sessionByThread.put(Thread.currentThread(), tssid);
		}
	}
}

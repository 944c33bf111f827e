/*
 * Static helpers that configure licensing from property sets and check whether features are
 * licensed, keeping all shared state in static fields of TSLicenseManager. Setup runs through
 * loadProperties: it fixes the per-user license directory, merges proxy entries from a file in
 * that directory and JVM system properties into the given Properties, copies the result into
 * TSLicenseManager fields, and creates the local license server. Every check asks the server
 * chosen by getLocalServer whether a feature is available; while the license is not yet verified,
 * a valid answer also triggers VerifyDistribution to match the license to this library's
 * deployment or development distribution. The checkLicense overloads report failures to a
 * registered error handler, while checkLicenseException throws TSLicenseRuntimeException.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using IKVM.Runtime;

using java.io;

using java.lang;

using java.util;

using javax.crypto;

using javax.crypto.spec;

using com.soldetro.common;

using com.soldetro.licensing.client;

using com.soldetro.licensing.util;

using Base64 = com.soldetro.util.Base64;

namespace com.soldetro.licensing
{
	/// <summary>
	/// The <code>com.soldetro.licensing.TSILicenseManager</code> class handles the check of
	/// licenses for the licensed features of the libraries.
	/// </summary>
	public class TSILicenseManager : java.lang.Object
	{
		/// <summary>
		/// Feature asked for by VerifyDistribution when distributionType is the deployment value.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static TSFeatureID DeploymentFeatureId = new TSFeatureID("DEPLOYMENT");

		/// <summary>
		/// Feature asked for by VerifyDistribution for any other distributionType.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Final)]
		internal static TSFeatureID DevelopmentFeatureId = new TSFeatureID("DEVELOPMENT");

		/// <summary>
		/// Set to the deployment value by the static constructor; VerifyDistribution,
		/// getDistributionType and isDeploymentDistribution compare it against the two distribution
		/// constants below.
		/// </summary>
		internal static string distributionType;

		internal const string DeploymentDistribution = "DEPLOYMENT_DISTRIBUTION";

		internal const string DevelopmentDistribution = "DEVELOPMENT_DISTRIBUTION";

		public const string LICENSE_SERVER_SERVICE_NAME = "tslicenseserver";

		public const string LICENSE_NAME = "licenseName";

		public const string FEATURE_SET = "featureSet";

		public const string PROTOCOL = "protocol";

		public const string CENTRAL_SERVER_HOST_NAME = "centralServerHostName";

		public const string PORT = "port";

		public const string PATH = "path";

		/// <summary>
		/// JVM system property names read by loadProperties; a value found there overrides the
		/// matching plain key in the caller's Properties.
		/// </summary>
		public const string LICENSE_NAME_PROPERTY_NAME = "com.soldetro.licensing.licenseName";

		public const string FEATURE_SET_PROPERTY_NAME = "com.soldetro.licensing.featureSet";

		public const string PROTOCOL_PROPERTY_NAME = "com.soldetro.licensing.protocol";

		public const string CENTRAL_SERVER_HOST_NAME_PROPERTY_NAME = "com.soldetro.licensing.centralServerHostName";

		public const string PORT_PROPERTY_NAME = "com.soldetro.licensing.port";

		public const string PATH_PROPERTY_NAME = "com.soldetro.licensing.path";

		public const string DEPLOYMENT_LICENSE = "TS_DEPLOYMENT_LICENSE_PLACE_HOLDER";

		public const string LOCAL_LICENSE_DIRECTORY = "localLicenseDirectory";

		/// <summary>
		/// Resource or file name read by loadProperties(Class), also named in the missing-property
		/// error message.
		/// </summary>
		private const string LocalPropertiesFile = "licensing.local.properties";

		public const string DEFAULT_FEATURE_SET_NAME = "DefaultFeatureSet";

		/// <summary>
		/// Resource keys for the message text; the looked-up strings contain %...PlaceHolder%
		/// tokens that callers replace before throwing.
		/// </summary>
		public const string WRONG_LIBRARY_TYPE_ERROR = "TSLicenseManager_WRONG_LIBRARY_TYPE_ERROR";

		public const string LICENSING_NOT_INITIALIZED_ERROR = "TSLicenseManager_LICENSING_NOT_INITIALIZED_ERROR";

		public const string MISSING_PROPERTY_ERROR = "TSLicenseManager_MISSING_PROPERTY_ERROR";

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void TriggerTypeInitialization()
		{
		}

		/// <summary>
		/// This method is designed to be placed at the beginning of methods.  The
		/// parameter 'tsfid' identifies a specific product, and this method will throw
		/// a TSLicenseRuntimeException if the licensing server does not return a license
		/// appropriate for the given product.
		/// 
		/// <P>
		/// This should be added to all of our high level libraries.
		/// 
		/// @param tsfid
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void checkLicenseException(TSFeatureID tsfid)
		{
			// Same check with the availability flag passed to the server as false.
			TSILicenseManager.checkLicenseException(tsfid, false);
		}

		/// <summary>
		/// This method checks that the license fits the distribution of this
		/// library, 'deployment' or 'development'. It throws a
		/// TSLicenseRuntimeException if the license does not fit it.
		/// 
		/// @return true when the license fits the distribution of this library.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool VerifyDistribution()
		{
			// Set to true before the nested checkLicense call so that call does not re-enter this
			// method while the distribution is being verified.
			TSLicenseManager.licenseVerified = true;
			TSFeatureID featureId;
			// With the default distribution set by the static constructor, this picks
			// DeploymentFeatureId, the feature named DEPLOYMENT.
			if (String.instancehelper_equals(TSILicenseManager.distributionType, "DEPLOYMENT_DISTRIBUTION"))
			{
				featureId = TSILicenseManager.DeploymentFeatureId;
			}
			else
			{
				featureId = TSILicenseManager.DevelopmentFeatureId;
			}
			bool valid = TSILicenseManager.checkLicense(featureId);
			if (!valid)
			{
				// Second attempt asks the server directly with the flag set to true; only if this
				// also fails is the library judged to be the wrong type.
				if (TSILicenseManager.IsFeatureAvailable(featureId, true))
				{
					valid = true;
				}
				else
				{
					TSLicenseManager.licenseVerified = false;
					string message = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(TSILicenseManager.WRONG_LIBRARY_TYPE_ERROR);
					string libraryType;
					string licenseType;
					// The message names the library's own type and the opposite license type, e.g.
					// a development library reports that it got a deployment license.
					if (String.instancehelper_equals(TSILicenseManager.getDistributionType(), "DEVELOPMENT_DISTRIBUTION"))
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
			// Reaching this line valid is always true, because the false branch either sets it or
			// throws; later checks then skip verification.
			TSLicenseManager.licenseVerified = valid;
			return valid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool IsFeatureAvailable(TSFeatureID featureId, bool throwOnFailure)
		{
			TSLicenseCheckResult result = TSLicenseManager.getLocalServer().isAvailable(featureId, throwOnFailure);
			// A null result from the server counts as not available.
			return result != null && result.isValid();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string EncryptPassword(string password)
		{
			try
			{
				// Encrypts with DES under a fixed key that DecryptPassword also uses, so values
				// saved by saveLocalProxySettings can be read back by readLocalProxySettings.
				SecretKeySpec secretKeySpec = new SecretKeySpec(Base64.decode("BASE64_DES_KEY_PLACEHOLDER"), "DES");
				Cipher cipher = Cipher.getInstance("DES");
				cipher.init(Cipher.ENCRYPT_MODE, secretKeySpec);
				// UTF-8 bytes are encrypted and the cipher output Base64-encoded, giving text that
				// fits in a properties file.
				byte[] bytes = String.instancehelper_getBytes(password, "UTF8");
				byte[] encrypted = cipher.doFinal(bytes);
				return Base64.encodeBytes(encrypted);
			}
			catch (System.Exception ex)
			{
				// Java exceptions are printed and turn into an empty string; any exception that
				// does not map to java.lang.Exception is rethrown unchanged.
				java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				mapped.printStackTrace();
				return "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string DecryptPassword(string encryptedPassword)
		{
			// Null or empty input returns an empty string without touching the cipher.
			if (encryptedPassword == null || String.instancehelper_equals(encryptedPassword, ""))
			{
				return "";
			}
			try
			{
				SecretKeySpec secretKeySpec = new SecretKeySpec(Base64.decode("BASE64_DES_KEY_PLACEHOLDER"), "DES");
				Cipher cipher = Cipher.getInstance("DES");
				cipher.init(Cipher.DECRYPT_MODE, secretKeySpec);
				// Reverses EncryptPassword: Base64-decode, DES-decrypt with the same key, then
				// read the bytes as UTF-8.
				byte[] encrypted = Base64.decode(encryptedPassword);
				byte[] bytes = cipher.doFinal(encrypted);
				return String.newhelper(bytes, "UTF8");
			}
			catch (System.Exception ex)
			{
				java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				mapped.printStackTrace();
				return "";
			}
		}

		/// <summary>
		/// Returns whether the feature is licensed; failures go to the registered error handler,
		/// and without a handler a runtime exception from the server is rethrown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool checkLicense(TSFeatureID tsfid)
		{
			TSLicenseCheckResult result = new TSLicenseCheckResult();
			// Marks that the handler was already told about an exception, so the invalid-result
			// report below does not report the same failure twice.
			int handledSpecial = 0;
			bool success = true;
			try
			{
				result = TSILicenseManager.getLocalServer().isAvailable(tsfid, false);
				// Runs the distribution check only on the first valid answer after licenseVerified
				// is false; a failing distribution turns the result invalid or throws.
				if (!TSLicenseManager.licenseVerified && result.isValid())
				{
					bool distributionValid = TSILicenseManager.VerifyDistribution();
					result.setValid(distributionValid && result.isValid());
				}
			}
			catch (System.Exception ex)
			{
				// Only runtime exceptions are handled; anything else propagates as is.
				RuntimeException mapped = ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				success = false;
				if (TSLicenseManager.errorHandler != null)
				{
					TSLicenseManager.errorHandler.licensingErrorOccurred(tsfid.getValue(), mapped.getMessage());
					handledSpecial = 1;
				}
				else
				{
					// With no handler registered the caught runtime exception is rethrown to the
					// caller.
					throw;
				}
			}
			if (success)
			{
				success = result.isValid();
				// An invalid result is reported with the server's message, unless the catch block
				// already reported an exception.
				bool flag = !success && TSLicenseManager.errorHandler != null && handledSpecial == 0;
				if (flag)
				{
					TSLicenseManager.errorHandler.licensingErrorOccurred(tsfid.getValue(), result.getMessage());
				}
			}
			return success;
		}

		/// <summary>
		/// This method is designed to be placed at the beginning of methods.  The
		/// parameter 'tsfid' identifies a specific product, and this method will
		/// throw a TSLicenseRuntimeException if the licensing server does not return
		/// a license appropriate for the given product.
		/// 
		/// <P>
		/// This should be added to all of our high level libraries.
		/// 
		/// @param tsfid
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void checkLicenseException(TSFeatureID tsfid, bool b)
		{
			// Unlike checkLicense, nothing is caught here: server and distribution errors
			// propagate, and an invalid result is turned into an exception.
			TSLicenseCheckResult tslicenseCheckResult = TSILicenseManager.getLocalServer().isAvailable(tsfid, b);
			if (!TSLicenseManager.licenseVerified && tslicenseCheckResult.isValid())
			{
				bool distributionValid = TSILicenseManager.VerifyDistribution();
				tslicenseCheckResult.setValid(distributionValid && tslicenseCheckResult.isValid());
			}
			if (!tslicenseCheckResult.isValid())
			{
				// In debug mode the failure message is also written to standard error before
				// throwing.
				if (TSLicenseManager.debugMode)
				{
					java.lang.System.err.println(tslicenseCheckResult.getMessage());
				}
				throw new TSLicenseRuntimeException(tslicenseCheckResult.getMessage());
			}
		}

		public static string getDistributionType()
		{
			return TSILicenseManager.distributionType;
		}

		/// <summary>
		/// This method returns the LocalLicenseServer using the currentThread as a
		/// key into the session table.  This approach to licensing is designed
		/// to properly work in a multi-threaded way.
		/// 
		/// @return the TSLocalLicenseServer object based on the currentThread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSLocalLicenseServer getLocalServer()
		{
			// Picks the server for the calling thread; the single shared server is used only while
			// no thread has been tied to a session.
			TSLocalLicenseServer tslocalLicenseServer;
			if (TSLicenseManager.sessionByThread.size() == 0)
			{
				tslocalLicenseServer = TSLicenseManager.localServer;
			}
			else
			{
				Thread currentThread = Thread.currentThread();
				// Once any session is registered, a thread with no session of its own gets null
				// here and the lookup below yields null too, e.g. a new thread that never called
				// updateLicensing.
				object session = TSLicenseManager.sessionByThread.@get(currentThread);
				tslocalLicenseServer = (TSLocalLicenseServer)TSLicenseManager.serverBySession.@get(session);
			}
			// No server, whether loadProperties was never run or the thread has no session, ends
			// in a not-initialized exception.
			if (tslocalLicenseServer == null)
			{
				string message = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(TSILicenseManager.LICENSING_NOT_INITIALIZED_ERROR);
				throw new TSLicenseRuntimeException(message);
			}
			return tslocalLicenseServer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void initLocalLicenseDirectory()
		{
			// On a SecurityException the directory stays null and license caching is switched off.
			string directory = null;
			try
			{
				string userHome = java.lang.System.getProperty("user.home");
				// The directory is a fixed hidden subdirectory of the user's home directory.
				directory = new java.lang.StringBuilder().append(userHome).append("/.soldetrosoftware").toString();
			}
			catch (SecurityException)
			{
				TSLicenseManager.setCachingLicenses(false);
			}
			TSLicenseManager.localLicenseDir = directory;
		}

		[Throws(new string[]
		{
			"com.soldetro.licensing.TSLicenseRuntimeException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void isLicenseStandalone(TSLicense tsl)
		{
			// Rejects a license that carries any named-user, host-locked, concurrent-usage or
			// simultaneous-instances restriction, since those need a running license server; a
			// license with none passes silently.
			Iterator iterator = tsl.getRestrictions().iterator();
			while (iterator.hasNext())
			{
				object restriction = iterator.next();
				if (restriction is NamedUserFeatureRestriction || restriction is HostLockedRestriction || restriction is ConcurrentUsageLicense || restriction is SimultaneousInstancesRestriction)
				{
					throw new TSLicenseRuntimeException("This application uses a license key that requires Northgate Licensing. Make sure your license server is running.");
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void loadProperties(Properties p)
		{
			// Order matters: the directory must be known before the proxy file is read, file
			// entries overwrite the caller's values, and system properties overwrite both for the
			// five keys below.
			TSILicenseManager.initLocalLicenseDirectory();
			TSILicenseManager.readLocalProxySettings(p);
			try
			{
				string licenseName = java.lang.System.getProperty("com.soldetro.licensing.licenseName");
				string featureSet = java.lang.System.getProperty("com.soldetro.licensing.featureSet");
				string protocol = java.lang.System.getProperty("com.soldetro.licensing.protocol");
				string hostName = java.lang.System.getProperty("com.soldetro.licensing.centralServerHostName");
				string port = java.lang.System.getProperty("com.soldetro.licensing.port");
				// Only properties actually set in the JVM are copied; absent ones leave the
				// existing entries alone.
				if (licenseName != null)
				{
					p.setProperty("licenseName", licenseName);
				}
				if (featureSet != null)
				{
					p.setProperty("featureSet", featureSet);
				}
				if (protocol != null)
				{
					p.setProperty("protocol", protocol);
				}
				if (hostName != null)
				{
					p.setProperty("centralServerHostName", hostName);
				}
				if (port != null)
				{
					p.setProperty("port", port);
				}
			}
			catch (SecurityException)
			{
				if (TSLicenseManager.debugMode)
				{
					java.lang.System.err.println("Cannot read JVM parameters due to a security exception");
				}
			}
			// Throws if no licenseName is present after the merging above, before any server is
			// created.
			TSILicenseManager.setLicenseManagerFromProperties(p);
			// A new local server replaces any previous one, and licensingInitialized unlocks
			// setPropertiesFromLicenseManager.
			TSLicenseManager.localServer = new TSLocalLicenseServer();
			TSLicenseManager.localServer.updateLocalServerParameters();
			TSLicenseManager.licensingInitialized = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void readLocalProxySettings(Properties p)
		{
			if (p == null)
			{
				return;
			}
			// Reads the proxy file from the per-user license directory; nothing happens if the
			// directory or file is missing or unreadable.
			TSILicenseManager.initLocalLicenseDirectory();
			string localLicenseDirectory = TSLicenseManager.getLocalLicenseDirectory();
			File file = new File(localLicenseDirectory);
			if (file.exists())
			{
				File file2 = new File(new java.lang.StringBuilder().append(localLicenseDirectory).append("/proxy.local.properties").toString());
				Properties properties = new Properties();
				if (file2.exists() && file2.canRead())
				{
					try
					{
						properties.load(new FileInputStream(file2));
						Enumeration enumeration = properties.propertyNames();
						while (enumeration.hasMoreElements())
						{
							string name = (string)enumeration.nextElement();
							// Keys containing password or Password are stored encrypted and
							// decrypted here; a value that cannot be decrypted becomes an empty
							// string.
							if (String.instancehelper_indexOf(name, "password") > -1 || String.instancehelper_indexOf(name, "Password") > -1)
							{
								p.setProperty(name, TSILicenseManager.DecryptPassword(properties.getProperty(name)));
							}
							else
							{
								p.setProperty(name, properties.getProperty(name));
							}
						}
					}
					catch (IOException)
					{
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setFeatureSetName(string str)
		{
			TSLicenseManager.featureSetId = new TSFeatureSetID(str);
		}

		/// <summary>
		/// Copies the licensing and proxy entries of p into TSLicenseManager fields; a null p
		/// changes nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setLicenseManagerFromProperties(Properties p)
		{
			if (p == null)
			{
				return;
			}
			if (TSLicenseManager.debugMode)
			{
				// Logs a clone so that password values can be masked as **** without altering p
				// itself.
				Properties logged = (Properties)p.clone();
				Iterator keys = p.keySet().iterator();
				while (keys.hasNext())
				{
					string key = keys.next() as string;
					if (key != null && (String.instancehelper_indexOf(key, "password") > -1 || String.instancehelper_indexOf(key, "Password") > -1))
					{
						logged.put(key, "****");
					}
				}
				java.lang.System.err.println(new java.lang.StringBuilder().append("setLicenseManagerFromProperties: ").append(logged).toString());
			}
			// Values are read with get, so only entries stored directly in p are seen, and each
			// must be a string.
			string licenseName = (string)p.@get("licenseName");
			string featureSet = (string)p.@get("featureSet");
			string protocol = (string)p.@get("protocol");
			string hostName = (string)p.@get("centralServerHostName");
			string port = (string)p.@get("port");
			string path = (string)p.@get("path");
			// Proxy settings are applied before the licenseName check, so they take effect even
			// when this method then throws.
			TSILicenseManager.setProxySettingFromProperties(p);
			if (licenseName == null)
			{
				string message = TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely(TSILicenseManager.MISSING_PROPERTY_ERROR);
				message = TSLicensingUtils.replace(message, "%LicensingFieldPlaceHolder%", "licenseName");
				message = TSLicensingUtils.replace(message, "%PropertiesFilePlaceHolder%", "licensing.local.properties");
				throw new TSLicenseRuntimeException(message);
			}
			// A missing feature set falls back to DefaultFeatureSet.
			if (featureSet == null)
			{
				featureSet = "DefaultFeatureSet";
			}
			TSLicenseManager.licenseId = new TSLicenseID(licenseName);
			TSLicenseManager.featureSetId = new TSFeatureSetID(featureSet);
			// Protocol, host and path are assigned even when null, clearing any earlier values.
			TSLicenseManager.serverProtocol = protocol;
			TSLicenseManager.centralServerHost = hostName;
			// A null or empty port keeps the previous serverPort; text that is not a number sets
			// 0, e.g. "8080" gives 8080 and "80a" gives 0.
			if (port != null && String.instancehelper_length(port) > 0)
			{
				try
				{
					TSLicenseManager.serverPort = Integer.parseInt(port);
				}
				catch (NumberFormatException)
				{
					TSLicenseManager.serverPort = 0;
				}
			}
			TSLicenseManager.serverPath = path;
		}

		/// <summary>
		/// p must not be null. Boolean entries count only when exactly "true", so "True" or "yes"
		/// mean false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setProxySettingFromProperties(Properties p)
		{
			bool useProxy = String.instancehelper_equals("true", p.getProperty("useProxy"));
			string serverName = p.getProperty("proxyServerName");
			int serverPort;
			try
			{
				string portText = p.getProperty("proxyServerPort");
				// Missing, empty or non-numeric port text gives port 0.
				serverPort = (portText == null || String.instancehelper_equals("", portText)) ? 0 : Integer.parseInt(portText);
			}
			catch (NumberFormatException)
			{
				serverPort = 0;
			}
			bool useAuthentication = String.instancehelper_equals("true", p.getProperty("proxyUseAuthentication"));
			TSLicenseManager.setUseProxy(useProxy);
			if (useProxy)
			{
				TSLicenseManager.setProxy(serverName, serverPort);
				TSLicenseManager.setProxyRequiresAuthentication(useAuthentication);
				// With proxy authentication off the credentials are cleared to null; with the
				// proxy off they are set to empty strings.
				if (useAuthentication)
				{
					string user = p.getProperty("proxyUser");
					string password = p.getProperty("proxyPassword");
					TSLicenseManager.setProxyAuthentication(user, password);
				}
				else
				{
					TSLicenseManager.setProxyAuthentication(null, null);
				}
			}
			else
			{
				TSLicenseManager.setProxyRequiresAuthentication(false);
				TSLicenseManager.setProxyAuthentication("", "");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSILicenseManager()
		{
		}

		/// <summary>
		/// This method returns whether the licensing server returns a license
		/// appropriate for the feature named by 'str'.
		/// 
		/// @param str
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool checkLicense(string str)
		{
			new TSLicenseCheckResult();
			int handledSpecial = 0;
			bool flag = true;
			TSLicenseCheckResult tslicenseCheckResult;
			try
			{
				tslicenseCheckResult = TSILicenseManager.getLocalServer().isAvailable(new TSFeatureID(str), false);
				if (!TSLicenseManager.licenseVerified && tslicenseCheckResult.isValid())
				{
					bool distributionValid = TSILicenseManager.VerifyDistribution();
					tslicenseCheckResult.setValid(distributionValid && tslicenseCheckResult.isValid());
				}
			}
			catch (System.Exception ex)
			{
				RuntimeException mapped = ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				flag = false;
				if (TSLicenseManager.errorHandler != null)
				{
					TSLicenseManager.errorHandler.licensingErrorOccurred(str, mapped.getMessage());
					handledSpecial = 1;
					// On a handled exception the result is replaced by an invalid one so the code
					// after the catch has a value to read.
					tslicenseCheckResult = new TSLicenseCheckResult();
					tslicenseCheckResult.setValid(false);
				}
				else
				{
					throw;
				}
			}
			if (flag)
			{
				flag = tslicenseCheckResult.isValid();
				bool flag2 = !flag && TSLicenseManager.errorHandler != null && handledSpecial == 0;
				if (flag2)
				{
					TSLicenseManager.errorHandler.licensingErrorOccurred(str, tslicenseCheckResult.getMessage());
				}
			}
			return flag;
		}

		/// <summary>
		/// Returns nothing; the caller reads validity and message from the tslcr it passes in,
		/// which is filled from the server's answer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void checkLicense(TSFeatureID tsfid, TSLicenseCheckResult tslcr)
		{
			new TSLicenseCheckResult();
			int handledSpecial = 0;
			try
			{
				TSLicenseCheckResult tslicenseCheckResult = TSILicenseManager.getLocalServer().isAvailable(tsfid, false);
				tslcr.setMessage(tslicenseCheckResult.getMessage());
				tslcr.setValid(tslicenseCheckResult.isValid());
				if (!TSLicenseManager.licenseVerified && tslcr.isValid())
				{
					bool distributionValid = TSILicenseManager.VerifyDistribution();
					tslcr.setValid(distributionValid && tslcr.isValid());
				}
			}
			catch (System.Exception ex)
			{
				RuntimeException mapped = ByteCodeHelper.MapException<RuntimeException>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				// On a handled exception tslcr is marked invalid and given the exception's
				// message; without a handler the exception is rethrown.
				if (TSLicenseManager.errorHandler != null)
				{
					TSLicenseManager.errorHandler.licensingErrorOccurred(tsfid.getValue(), mapped.getMessage());
					handledSpecial = 1;
					if (tslcr == null)
					{
						tslcr = new TSLicenseCheckResult();
					}
					tslcr.setValid(false);
					tslcr.setMessage(mapped.getMessage());
				}
				else
				{
					throw;
				}
			}
			// Reports an invalid result to the handler unless the catch already reported it.
			bool report = !tslcr.isValid() && TSLicenseManager.errorHandler != null && handledSpecial == 0;
			if (report)
			{
				TSLicenseManager.errorHandler.licensingErrorOccurred(tsfid.getValue(), tslcr.getMessage());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setUserName(string str)
		{
			TSLicenseManager.namedUserId = new TSNamedUserID(str);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isDeploymentDistribution()
		{
			return String.instancehelper_equals(TSILicenseManager.distributionType, "DEPLOYMENT_DISTRIBUTION");
		}

		/// <summary>
		/// This method associates the current thread with the given session, so
		/// that the licensing checks made from this thread use the license server
		/// of that session.
		/// 
		/// # This method allows our libraries to build additional threads "on the
		/// fly".
		/// 
		/// @param tssid
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void updateLicensing(TSSessionID tssid)
		{
			TSLicenseManager.sessionByThread.put(Thread.currentThread(), tssid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isCachingLicenses()
		{
			return TSLicenseManager.cachingEnabled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setCachingLicenses(bool b)
		{
			TSLicenseManager.cachingEnabled = b;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RegisterSession(TSSessionID sessionId, TSLocalLicenseServer server)
		{
			TSLicenseManager.sessionByThread.put(Thread.currentThread(), sessionId);
			TSLicenseManager.serverBySession.put(sessionId, server);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void InitializeLocalServer()
		{
			// Reuses the server stored under instanceId if there is one; otherwise creates,
			// configures and stores a new one.
			TSLicenseManager.localServer = (TSLocalLicenseServer)TSLicenseManager.serverBySession.@get(TSLicenseManager.instanceId);
			if (TSLicenseManager.localServer == null)
			{
				TSLicenseManager.localServer = new TSLocalLicenseServer();
				TSLicenseManager.localServer.updateLocalServerParameters();
				// The central server is set only when protocol, host and path are all known; the
				// port may still be 0.
				if (TSLicenseManager.serverProtocol != null && TSLicenseManager.centralServerHost != null && TSLicenseManager.serverPath != null)
				{
					TSLicenseManager.localServer.setCentralServer(TSLicenseManager.serverProtocol, TSLicenseManager.centralServerHost, TSLicenseManager.serverPort, 
						TSLicenseManager.serverPath);
				}
				TSLicenseManager.serverBySession.put(TSLicenseManager.instanceId, TSLicenseManager.localServer);
			}
		}

		/// <summary>
		/// This method is designed to be placed at the beginning of methods.  The
		/// parameter 'tsfid' identifies a specific product, and this method will
		/// throw a TSLicenseRuntimeException if the licensing server does not return
		/// a license appropriate for the given product.
		/// 
		/// <P>
		/// This should be added to all of our high level libraries.
		/// 
		/// @param tsfid
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void checkLicenseExit(TSFeatureID tsfid)
		{
			// Delegates to checkLicenseException, so an unlicensed feature throws.
			TSILicenseManager.checkLicenseException(tsfid);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void registerErrorHandler(TSLicensingErrorHandler tsleh)
		{
			TSLicenseManager.errorHandler = tsleh;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TSLicensingErrorHandler getErrorHandler()
		{
			return TSLicenseManager.errorHandler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synchronized)]
		private static void LoadEmbeddedLicense(string compressedLicense)
		{
			// Locks on the class, so two embedded licenses cannot be loaded at once.
			lock (ikvm.@internal.ClassLiteral<TSILicenseManager>.Value)
			{
				// The feature set is reset to the default before parsing, so it changes even if
				// the license cannot be read.
				TSILicenseManager.setFeatureSetName("DefaultFeatureSet");
				TSLicense tslicense = new TSLicense();
				try
				{
					// The license is decompressed to XML text and parsed into the new TSLicense;
					// any Java exception becomes a TSLicenseRuntimeException with the cause's
					// message.
					string xmlString = TSCompress.uncompress(compressedLicense);
					LicenseDocument licenseDocument = new LicenseDocument(new StringReader(xmlString));
					licenseDocument.SetLicense(tslicense);
					licenseDocument.Load();
					tslicense.setServerCopy(false);
				}
				catch (System.Exception ex)
				{
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					throw new TSLicenseRuntimeException(new java.lang.StringBuilder().append("Could not read license: ").append(mapped.getMessage()).toString());
				}
				// Only licenses without server-based restrictions are accepted, since the server
				// is then switched offline with the central server marked unreachable.
				TSILicenseManager.isLicenseStandalone(tslicense);
				// Requires an existing local server; the license is stored under the current
				// licenseId.
				TSILicenseManager.getLocalServer().addLicensedApplication(TSLicenseManager.licenseId, tslicense);
				TSILicenseManager.getLocalServer().setOffline(true);
				TSILicenseManager.getLocalServer().setCentralServerReachable(false);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void registerUserName()
		{
			// Uses the shared local server directly and checks the feature named after the current
			// feature set; registration happens only if that check fails.
			TSLicenseCheckResult tslicenseCheckResult = TSLicenseManager.localServer.isAvailable(new TSFeatureID(TSLicenseManager.featureSetId.getValue()), false);
			if (!tslicenseCheckResult.isValid())
			{
				TSLicenseManager.localServer.registerUser();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void registerHostid()
		{
			TSLicenseCheckResult tslicenseCheckResult = TSLicenseManager.localServer.isAvailable(new TSFeatureID(TSLicenseManager.featureSetId.getValue()), false);
			if (!tslicenseCheckResult.isValid())
			{
				TSLicenseManager.localServer.registerHost();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getCentralServerHostName()
		{
			return TSLicenseManager.centralServerHost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getUserName()
		{
			string result = null;
			if (TSLicenseManager.namedUserId != null)
			{
				result = TSLicenseManager.namedUserId.getValue();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getFeatureSet()
		{
			string result = null;
			if (TSLicenseManager.featureSetId != null)
			{
				result = TSLicenseManager.featureSetId.getValue();
			}
			return result;
		}

		/// <summary>
		/// This method returns the host identifier distributed with
		/// licensing, or null if it cannot be read.
		/// 
		/// @return the string distributed for identifying individual CPUs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getHostid()
		{
			try
			{
				// The host identifier is computed once and cached; a SecurityException returns
				// null and leaves the cache empty, so the next call tries again.
				if (TSLicenseManager.hostId == null)
				{
					TSLicenseManager.hostId = new TSHostID(HostIdExtractor.GetHostId());
				}
			}
			catch (SecurityException)
			{
				return null;
			}
			return TSLicenseManager.hostId.getValue();
		}

		/// <summary>
		/// @returns the licenseName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getLicenseName()
		{
			string result = null;
			if (TSLicenseManager.licenseId != null)
			{
				result = TSLicenseManager.licenseId.getValue();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getLocalLicenseDirectory()
		{
			return TSLicenseManager.localLicenseDir;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getPath()
		{
			return TSLicenseManager.serverPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getPort()
		{
			return TSLicenseManager.serverPort;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getProtocol()
		{
			return TSLicenseManager.serverProtocol;
		}

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void saveLocalProxySettings(Properties p)
		{
			// Writes proxy settings to the same file readLocalProxySettings reads; nothing is
			// written if the license directory does not exist.
			TSILicenseManager.initLocalLicenseDirectory();
			string localLicenseDirectory = TSLicenseManager.getLocalLicenseDirectory();
			File file = new File(localLicenseDirectory);
			if (!file.exists())
			{
				return;
			}
			File file2 = new File(new java.lang.StringBuilder().append(localLicenseDirectory).append("/proxy.local.properties").toString());
			Properties properties = new Properties();
			Enumeration enumeration = p.propertyNames();
			while (enumeration.hasMoreElements())
			{
				string name = (string)enumeration.nextElement();
				// Only keys containing proxy or Proxy are saved, e.g. useProxy and
				// proxyServerName; proxyPassword also matches Password and is encrypted.
				if (String.instancehelper_indexOf(name, "proxy") > -1 || String.instancehelper_indexOf(name, "Proxy") > -1)
				{
					if (String.instancehelper_indexOf(name, "password") > -1 || String.instancehelper_indexOf(name, "Password") > -1)
					{
						properties.setProperty(name, TSILicenseManager.EncryptPassword(p.getProperty(name)));
					}
					else
					{
						properties.setProperty(name, p.getProperty(name));
					}
				}
			}
			// The file is replaced by the new content; write errors propagate as IOException.
			properties.store(new FileOutputStream(file2), "Local Web Proxy Settings");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool testPasswordEncDec()
		{
			string text = "This is the text";
			// True only when a sample text survives encryption and decryption; a failed encryption
			// gives an empty string, which does not match.
			return String.instancehelper_equals(TSILicenseManager.DecryptPassword(TSILicenseManager.EncryptPassword(text)), text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void loadProperties(Class c)
		{
			Properties properties = new Properties();
			try
			{
				try
				{
					// A null class reads the properties file from the working directory; otherwise
					// it is loaded as a resource relative to that class.
					if (c == null)
					{
						properties.load(new FileInputStream(TSILicenseManager.LocalPropertiesFile));
					}
					else
					{
						properties.load(c.getResourceAsStream(TSILicenseManager.LocalPropertiesFile));
					}
					TSILicenseManager.loadProperties(properties);
				}
				catch (IOException ex)
				{
					if (TSLicenseManager.debugMode)
					{
						java.lang.System.err.println("License property reference is not supplied.");
					}
					// Read errors are wrapped in TSLicenseRuntimeException keeping the original;
					// this exception is not a NullPointerException, so the outer catch rethrows
					// it.
					TSLicenseRuntimeException wrapped = new TSLicenseRuntimeException(ex.getMessage());
					wrapped.setOriginalException(ex);
					throw wrapped;
				}
			}
			catch (System.Exception ex)
			{
				// A missing resource gives a null stream, whose load raises NullPointerException;
				// that and any other NullPointerException from this block is reported as a missing
				// properties file.
				NullPointerException mapped = ByteCodeHelper.MapException<NullPointerException>(ex, ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				TSLicenseRuntimeException wrapped = new TSLicenseRuntimeException("Cannot locate licensing.local.properties file.");
				wrapped.setOriginalException(mapped);
				throw wrapped;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setPropertiesFromLicenseManager(Properties p)
		{
			// Does nothing until loadProperties has set licensingInitialized.
			if (!TSLicenseManager.licensingInitialized)
			{
				return;
			}
			p.setProperty("licenseName", TSLicenseManager.getLicenseName());
			p.setProperty("featureSet", TSLicenseManager.getFeatureSet());
			p.setProperty("protocol", TSLicenseManager.getProtocol());
			p.setProperty("centralServerHostName", TSLicenseManager.getCentralServerHostName());
			// Numbers and flags are written as text, e.g. port 0 as "0" and the proxy flag as
			// "true" or "false", matching what setLicenseManagerFromProperties and
			// setProxySettingFromProperties parse back.
			p.setProperty("port", new java.lang.StringBuilder().append("").append(TSLicenseManager.getPort()).toString());
			p.setProperty("path", TSLicenseManager.getPath());
			p.setProperty("useProxy", new java.lang.StringBuilder().append("").append(TSLicenseManager.isUseProxy()).toString());
			// Unset proxy values remove their keys instead of writing empty entries, so stale
			// values in p do not survive.
			if (TSLicenseManager.getProxyServerName() == null)
			{
				((Hashtable)p).remove("proxyServerName");
			}
			else
			{
				p.setProperty("proxyServerName", TSLicenseManager.getProxyServerName());
			}
			if (TSLicenseManager.getProxyServerPort() == 0)
			{
				((Hashtable)p).remove("proxyServerPort");
			}
			else
			{
				p.setProperty("proxyServerPort", new java.lang.StringBuilder().append("").append(TSLicenseManager.getProxyServerPort()).toString());
			}
			p.setProperty("proxyUseAuthentication", new java.lang.StringBuilder().append("").append(TSLicenseManager.isProxyUseAuthentication()).toString());
			if (TSLicenseManager.getProxyUser() == null)
			{
				((Hashtable)p).remove("proxyUser");
			}
			else
			{
				p.setProperty("proxyUser", TSLicenseManager.getProxyUser());
			}
			if (TSLicenseManager.getProxyPassword() == null)
			{
				((Hashtable)p).remove("proxyPassword");
			}
			else
			{
				p.setProperty("proxyPassword", TSLicenseManager.getProxyPassword());
			}
		}

		static TSILicenseManager()
		{
			// Default distribution used by VerifyDistribution and isDeploymentDistribution.
			TSILicenseManager.distributionType = "DEPLOYMENT_DISTRIBUTION";
		}
	}
}

using Ionic.Zip;
using Solbetia.DX.DAL.Utils.Solbetia.VxPIntegration.ProjectXpert;
using Solbetia.Encryption;
using ZenraFen;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Xml.Linq;

namespace Solbetia.DX.DAL.Utils
{
	public class ProjectXpert
	{
		private static readonly string CONFIG_FILE = "Db/Common/PartnerCentralConfig.xml";
		private static readonly string PRIVATE_CONFIG_FILE = "PartnerCentralConfig.xml";

		public void UploadXmlToProjectXpertAsync(string filename, bool autoCleanup = false, IWebProxy proxy = null, dynamic log = null)
		{
		}
		/// <summary>
		/// Failures are logged and never thrown, and the caller gets no success result. The finally
		/// block runs cleanup even when the upload fails or the file was invalid.
		/// </summary>
		public void UploadXmlToProjectXpert(string filename, bool autoCleanup = false, IWebProxy proxy = null, dynamic log = null)
		{
			LoggerWrapper.CreateInstance(log);
			try
			{
				UploadToProjectXpert(filename, proxy, log);
			}
			catch (Exception err)
			{
				LoggerWrapper.WriteError("ProjectXpert.UploadToProjectXpert() unexpected error", err);
			}
			finally
			{
				if (autoCleanup)
				{
					// removing the file after upload to support cases where destination is the user favorites path
					try
					{
						FileInfo _file = new FileInfo(filename);
						if (_file.Exists)
						{
							// A read-only file cannot be deleted, so the flag is cleared first.
							_file.IsReadOnly = false;
							_file.Delete();
						}
					}
					catch (Exception exFile)
					{
						LoggerWrapper.WriteError("ProjectXpert.UploadToProjectXpert() Cleanup - could not remove file '" + filename + "'", exFile);
					}
				}
			}
		}
		/// <summary>
		/// Returns false without throwing when the license is missing, the XML is malformed,
		/// zipping fails, the service rejects the file or the call throws.
		/// </summary>
		private bool UploadToProjectXpert(string filename, IWebProxy proxy = null, dynamic log = null)
		{
			LoggerWrapper.CreateInstance(log);

			string _license = ZenraFen.DXUtils.GetDxLicense();
			if (string.IsNullOrEmpty(_license))
			{
				LoggerWrapper.WriteWarning("ProjectXpert.UploadToProjectXpert() could not acquire DX license");
				return false;
			}
			if (!this.ValidateFileInput(filename))
			{
				LoggerWrapper.WriteWarning("ProjectXpert.UploadToProjectXpert() could not validate input file '" + filename + "'");
				return false;
			}
			byte[] _input = this.CompressFile(filename);
			if (_input == null)
			{
				return false;
			}
			// hash of the file, will be used for check integrity on the server
			string _md5 = this.CreateHash(filename);

			// When no config file can be loaded, the built-in endpoint and password are used, so
			// the upload is still attempted.
			ConfigInfo _configurationInIn = ProjectXpert.LoadConfig() ?? new ConfigInfo(null, "https://projectxpert-service.example/ProjectXpert.svc", "PROJECTXPERT_PASSWORD_PLACEHOLDER");

			try
			{
				EndpointAddress _endpointaddress = new EndpointAddress(_configurationInIn.ProjectXpertEndpointAddress);
				// This replaces the process-wide default proxy for every later WebRequest; a null
				// proxy argument leaves the earlier default in place.
				if (proxy != null)
					WebRequest.DefaultWebProxy = proxy;
				BasicHttpBinding _binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
				// The binding is built with no security and then switched to Transport, so the
				// endpoint address must be https.
				_binding.Security.Mode = BasicHttpSecurityMode.Transport;
				using (ProjectXpertClient _client = new ProjectXpertClient(_binding, _endpointaddress))
				{
					if (_client.UploadFile(_input, DataFormat.Zip, _md5, _configurationInIn.ProjectXpertPassword, _license))
					{
						LoggerWrapper.WriteDebug("ProjectXpert.UploadToProjectXpert() successfully uploaded file");
						return true;
					}
				}

			}
			catch (Exception err)
			{
				LoggerWrapper.WriteError("ProjectXpert.UploadToProjectXpert() upload error", err);
			}
			return false;
		}

		/// <summary>
		/// Configuration information to save
		/// </summary>
		/// <param name="promotionEndpoint">Promotion endpoint</param>
		/// <param name="projectEndpoint">ProjectXpert endpoint</param>
		/// <param name="projectXPassword">ProjectXpert password</param>
		[Conditional("DEBUG")]
		public static void SaveConfig(string promotionEndpoint, string projectEndpoint = null, string projectXPassword = null)
		{
			try
			{
				string _folder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				string _path = System.IO.Path.Combine(_folder, ProjectXpert.CONFIG_FILE);
				ConfigInfo _info = new ConfigInfo(promotionEndpoint, projectEndpoint, projectXPassword);
				_info.SerializeAndEncrypted(_path);
			}
			catch (Exception)
			{
				// Any error reaches the caller unchanged.
				throw;
			}

		}
		/// <summary>
		/// returns the endpoint configuration to be used - if file does not exist or could not be loaded then it returns null
		/// </summary>
		public static ConfigInfo LoadConfig(string favoritesPath = null)
		{
			try
			{
				string _path;
				if (!string.IsNullOrEmpty(favoritesPath))
				{
					_path = System.IO.Path.Combine(favoritesPath, PRIVATE_CONFIG_FILE);
					// if config is not in the favorites path, then use the default path
					if (!File.Exists(_path))
						_path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), CONFIG_FILE);
				}
				else
				{
					string _folder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
					_path = System.IO.Path.Combine(_folder, CONFIG_FILE);
				}
				if (!File.Exists(_path))
					return null;
				FileInfo _config = new FileInfo(_path);
				object o;
				_config.DeserializeAndDecrypt<ConfigInfo>(out o);
				// A file that decrypts to some other type also gives null.
				return o as ConfigInfo;
			}
			catch (Exception ex)
			{
				LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.ProjectXpert.LoadConfig - ", ex);
				return null;
			}

		}


		/// <summary>
		/// Security verification
		/// </summary>
		private string CreateHash(string filename)
		{
			MD5 _md5 = MD5.Create();
			using (FileStream _stream = System.IO.File.OpenRead(filename))
			{
				byte[] _value = _md5.ComputeHash(_stream);
				// SoapHexBinary writes the 16 MD5 bytes as 32 uppercase hex characters.
				return new SoapHexBinary(_value).ToString();
			}
		}
		/// <summary>
		/// ZIP files are compressed
		/// </summary>
		private byte[] CompressFile(string filename)
		{
			try
			{
				using (MemoryStream _stream = new MemoryStream())
				{
					using (ZipFile _zip = new ZipFile())
					{
						_zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
						// The zip entry keeps the file's directory path.
						_zip.AddFile(filename);
						_zip.Save(_stream);
					}
					// ToArray is read after the ZipFile is disposed, so the archive has been fully
					// written to the stream.
					return _stream.ToArray();
				}
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Validate that the input is correct
		/// </summary>
		/// <param name="filename">Target file full path</param>
		private bool ValidateFileInput(string filename)
		{
			if (!File.Exists(filename))
				return false;

			try
			{
				// load the document to verify that the input is not malformed
				XDocument _document = XDocument.Load(filename);
				// Load throws on malformed input, so the catch block is the real rejection path.
				if (_document == null)
					return false;
			}
			catch
			{
				return false;
			}
			return true;
		}
	}
}

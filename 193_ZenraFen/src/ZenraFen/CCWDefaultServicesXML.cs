using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace ZenraFen
{
	/// <summary>
	/// Class containing the default CCW service settings.
	/// </summary>
	[Serializable]
	public class CCWDefaultServicesXML
	{
		/// <summary>Name and location of the configuration file.</summary>
		private static readonly string SOLBETIA_CCW_CONFIG_FILE = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Solbetia\DesignXpert\CCWData\CCWServicesApplicationValues.xml");
		/// <summary>Field to hold a global default instance.</summary>
		private static CCWDefaultServicesXML _instance = new CCWDefaultServicesXML();
		/// <summary>class constructor.</summary>
		public CCWDefaultServicesXML()
		{
			// Starts from empty strings, a false override flag and a null duration, so any element
			// missing from the XML file keeps these defaults after deserialization.
			ClearMembers();
		}

		/// <summary>Gets the path to the configuration XML file stored on disk.</summary>
		[XmlIgnore]
		private static string CCWDefaultServicesXMLFilePath
		{
			get { return SOLBETIA_CCW_CONFIG_FILE; }
		}

		/// <summary>Gets or sets whether the CCW Service defaults are overridden.</summary>
		public bool OverrideCCWServicesDefaults { get; set; }

		/// <summary>Gets or sets the default CCW Service program description.</summary>
		public string ServiceProgramDescription { get; set; }

		/// <summary>Gets or sets the default CCW advanced hardware replacement.</summary>
		public string AdvHardwareReplacement { get; set; }

		/// <summary>Gets or sets the default CCW onsite field engineer.</summary>
		public string OnsiteFieldEngineer { get; set; }

		/// <summary>Gets or sets the default CCW software update.</summary>
		public string SoftwareUpdate { get; set; }

		/// <summary>Gets or sets the default CCW Service warranty duration.</summary>
		public int? DurationInMonth { get; set; }

		/// <summary>Clears instance members.</summary>
		private void ClearMembers()
		{
			OverrideCCWServicesDefaults = false;
			ServiceProgramDescription = string.Empty;
			AdvHardwareReplacement = string.Empty;
			OnsiteFieldEngineer = string.Empty;
			SoftwareUpdate = string.Empty;
			DurationInMonth = null;
		}

		/// <summary>Deletes the configuration file and clears the global CCW Default Services instance.</summary>
		/// <returns>true on success; false otherwise.</returns>
		public static bool ClearCCWDefaultServicesInstance()
		{
			try
			{
				if (File.Exists(CCWDefaultServicesXMLFilePath)) File.Delete(CCWDefaultServicesXMLFilePath); // Delete the file
			}
			catch (Exception)
			{
				return false;
			}
			// Members are cleared only after the file is gone or was never there; if the delete
			// throws, the in-memory values remain.
			_instance.ClearMembers(); // clear stored Members
			return true;
		}

		/// <summary>Returns the global CCW Default Services instance.</summary>
		/// <returns>The global CCW Default Services instance..</returns>
		public static CCWDefaultServicesXML GetCCWDefaultServicesInstance()
		{
			// Members are reset before reading, so values from an earlier load do not survive when
			// the file is absent or cannot be read.
			_instance.ClearMembers(); // clear stored Members
			if (File.Exists(CCWDefaultServicesXMLFilePath)) // Try deserialize existing configuration file
				_instance.DeserializeFromXMLFile();
			return _instance;
		}

		/// <summary>Sets new global CCW Default Services instance.</summary>
		/// <param name="instance">New global CCW Default Services instance..</param>
		/// <returns>true on success; false otherwise.</returns>
		public static bool SetCCWDefaultServicesInstance(CCWDefaultServicesXML instance)
		{
			// The passed instance becomes the global one even if the write below fails; the result
			// only reports the file write.
			_instance = instance;
			return _instance.SerializeToXMLFile();
		}

		/// <summary>Serialize this instance to configuration file.</summary>
		/// <returns>true on success; false otherwise.</returns>
		private bool SerializeToXMLFile()
		{
			try
			{
				// The writer creates or overwrites the file; any exception from opening or
				// serializing is reported as false rather than thrown.
				using (var writer = new XmlTextWriter(CCWDefaultServicesXMLFilePath, System.Text.Encoding.UTF8))
				{
					var xmlser = new XmlSerializer(typeof(CCWDefaultServicesXML));
					xmlser.Serialize(writer, this);
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>Deserialize this instance from configuration file file.</summary>
		/// <returns>the instance deserialized from the configuration file (if exists). On process errors, null is returned..</returns>
		private CCWDefaultServicesXML DeserializeFromXMLFile()
		{
			// Cleared first so a failed or rejected read leaves defaults rather than partly copied
			// values.
			ClearMembers();
			var xmlString = new XmlSerializer(typeof(CCWDefaultServicesXML));
			CCWDefaultServicesXML instance = null;
			try
			{
				using (var fileStream = new FileStream(CCWDefaultServicesXMLFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					var xmlParser = XmlReader.Create(fileStream);
					// CanDeserialize only checks that the root element matches this type; a file
					// with another root returns null with all members left cleared.
					if (!xmlString.CanDeserialize(xmlParser)) return null;
					instance = xmlString.Deserialize(xmlParser) as CCWDefaultServicesXML;
					if (instance!=null)
					{
						// Values are copied into this object rather than replacing it, so callers
						// holding the global instance see the loaded values.
						SoftwareUpdate = instance.SoftwareUpdate;
						ServiceProgramDescription = instance.ServiceProgramDescription;
						AdvHardwareReplacement = instance.AdvHardwareReplacement;
						OverrideCCWServicesDefaults = instance.OverrideCCWServicesDefaults;
						DurationInMonth = instance.DurationInMonth;
						OnsiteFieldEngineer = instance.OnsiteFieldEngineer;
					}

				}
			}
			catch (Exception)
			{
				// assume all cached values are lost...
			}
			// The caller in GetCCWDefaultServicesInstance ignores this result; the copied members
			// are what count.
			return instance;
		}
	}
}

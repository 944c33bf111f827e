/*
 * Describes one CLI feature, with its version, read-only flag, name and attribute prefix, and
 * groups its commands into collections, one for each distinct combination of SysObjIds, OsType and
 * Vendor. AddCommand and RemoveCommand keep that grouping: they create a collection for a new
 * combination and drop one that becomes empty. The XML attributes map the members for
 * XmlSerializer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace EADGUI
{
	public class CliFeature
	{
		[XmlAttribute("version")]
		public string Version { get; set; }
		[XmlAttribute("readOnly")]
		public bool ReadOnly { get; set; }
		[XmlElement("featureName")]
		public string Name { get; set; }
		[XmlAttribute("dxAttributePrefix")]
		public string DxAttributePrefix { get; set; }
		
		[XmlArray("collections")]
		[XmlArrayItem("collection")]
		public List<CliCollection> Collections { get { return _collections; } }

		private List<CliCollection> _collections = new List<CliCollection>();

		public CliFeature( string name, string version, bool readOnly, string dxAttributePrefix )
		{
			Version = version;
			ReadOnly = readOnly;
			Name = name;
			DxAttributePrefix = dxAttributePrefix;
		}

		/// <summary>
		/// Derives the prefix from the name; for example, Foo gives Foo_.
		/// </summary>
		public CliFeature( string name, string version = "1.0", bool readOnly = false )
		{
			Version = version;
			ReadOnly = readOnly;
			Name = name;
			DxAttributePrefix = Name + "_";
		}

		/// <summary>
		/// Copies the four fields but not Collections, so the copy starts with an empty list.
		/// </summary>
		public CliFeature( CliFeature feature )
		{
			if ( Equals( feature ) )
				return;

			Version = feature.Version;
			ReadOnly = feature.ReadOnly;
			Name = feature.Name;
			DxAttributePrefix = feature.DxAttributePrefix;
		}

		private CliFeature()
		{
		}

		public void AddCommand( CliCommand cmd )
		{
			CliCollection collection = Collections.Where( col => col.SysObjIds == cmd.SysObjIds && col.OsType == cmd.OsType
				&& col.Vendor == cmd.Vendor ).FirstOrDefault();

			if ( collection == null )
			{
				collection = new CliCollection();
				Collections.Add( collection );

				collection.SysObjIds = cmd.SysObjIds;
				collection.OsType = cmd.OsType;
				collection.Vendor = cmd.Vendor;
			}
			else
			{
				// A command equal by Equals to one already in the matching collection is not added
				// twice.
				if ( FindInList( collection.Commands, cmd ) != -1 )
					return;
			}

			collection.Commands.Add( cmd );
		}

		/// <summary>
		/// Removes the first equal command from its collection and drops the collection once it has
		/// no commands left.
		/// </summary>
		public void RemoveCommand( CliCommand cmd )
		{
			CliCollection collection = Collections.Where( col => col.SysObjIds == cmd.SysObjIds && col.OsType == cmd.OsType
				&& col.Vendor == cmd.Vendor ).FirstOrDefault();

			if ( collection != null )
			{
				int index = FindInList( collection.Commands, cmd );

				if ( index != -1 )
				{
					collection.Commands.RemoveAt( index );

					if ( collection.Commands.Count == 0 )
					{
						Collections.Remove( collection );
					}
				}
			}
		}

		public override string ToString()
		{
			return Name;
		}

		private int FindInList<T>( List<T> list, T toFind )
		{
			return list.FindIndex( listItem => listItem.Equals( toFind ) );
		}
	}
}

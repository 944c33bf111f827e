/*
 * Models one share recipient row: the recipient value, its kind (Cisco ID or email) and its access
 * level. Kind and access level are each held both as an enum and as a display label. Setting
 * either form of a pair updates the other, and reading an empty label fills in a default (Email
 * Address, Read Only) through the enum setter. The parameterless constructor creates the label
 * lists per instance, and the other constructors chain to it.
 */
using Forms.Common;
using Forms.Common.Model;
using System;
using System.Collections.Generic;

namespace Forms.UploadManager.ShareConfigSet.Model
{
	public class ShareConfigSetEntityStatus : EntityBase
	{
		EntityType dataType;
		bool isWritable;
		string shareTypeDataAsString;
		string data;
		AccessTypeEntity accessTypeData;
		string accessTypeAsString;
		IList<string> accessTypeOptions;
		IList<string> shareTypePossible;

		public ShareConfigSetEntityStatus()
		{
			shareTypePossible = new List<string>() { "CCO ID", "Email Address" };
			accessTypeOptions = new List<string>() { "Read Only", "Read Write" };
		}

		/// <summary>
		/// Writes the fields directly, so the share-type label stays empty until it is set or first
		/// read.
		/// </summary>
		public ShareConfigSetEntityStatus(EntityType dataType, string data) : this()
		{
			this.dataType = dataType;
			this.data = data;
		}
        public ShareConfigSetEntityStatus(EntityType dataType, string data, bool isWritable) : this()
        {
			this.dataType = dataType;
			this.data = data;
			this.isWritable = isWritable;
        }

		public EntityType ShareTypeData
		{
			get { return dataType; }
			set 
			{
				this.dataType = value;
				this.NotifyPropertyChanged("dataType");
				// Only EMAIL and CISCO_ID produce a label; any other value leaves the previous
				// label in place.
				switch (this.dataType)	
				{
					case EntityType.EMAIL: 
						{
							shareTypeDataAsString = "Email Address";
							break;
						}
					case EntityType.CISCO_ID:
						{
							shareTypeDataAsString = "CCO ID";
							break;
						}
					default:
						break;
				}
			}
		}

		public bool IsWritable
		{
			get { return isWritable; }
			set { this.isWritable = value; }
		}

		public string ShareTypeDataAsString
		{
			get 
			{
				if (string.IsNullOrEmpty(shareTypeDataAsString))
				{
					// Goes through the enum setter so both forms agree, which also replaces
					// whatever ShareTypeData held.
					this.ShareTypeData = EntityType.EMAIL;
				}
				return shareTypeDataAsString;
			}
			set
			{
				this.shareTypeDataAsString = value;
				this.NotifyPropertyChanged("shareTypeDataAsString");
				// Matching is case-insensitive, and the enum setter then rewrites the label in its
				// canonical form, so "cco id" becomes "CCO ID". Unknown text is kept and leaves
				// the enum unchanged, and null throws here.
				if (this.shareTypeDataAsString.Equals("CCO ID",StringComparison.OrdinalIgnoreCase))
				{
					this.ShareTypeData = EntityType.CISCO_ID;
				}
				else if(this.shareTypeDataAsString.Equals("Email Address", StringComparison.OrdinalIgnoreCase))
				{
					this.ShareTypeData = EntityType.EMAIL;
				}
			}
		}
		
		
		public string Data
		{
			get{ return data; }
			set
			{
				this.data = value;
				this.NotifyPropertyChanged("data");
			}
		}

		public AccessTypeEntity AccessTypeData
		{
			get { return accessTypeData; }
			set 
			{
				this.accessTypeData = value;
				this.NotifyPropertyChanged("accessTypeData");
				switch (this.accessTypeData)	
				{
					case AccessTypeEntity.READ:
						{
							accessTypeAsString = "Read Only";
							break;
						}
					case AccessTypeEntity.READ_WRITE:
						{
							accessTypeAsString = "Read Write";
							break;
						}
					default:
						break;
				}
			}
		}

		public string AccessTypeAsString
		{
			get
			{
				if (string.IsNullOrEmpty(accessTypeAsString))
				{
					AccessTypeData = AccessTypeEntity.READ;
				}

				return accessTypeAsString;
			}
			set
			{
				this.accessTypeAsString = value;
				this.NotifyPropertyChanged("accessTypeAsString");
				if (this.accessTypeAsString.Equals("Read Only", StringComparison.OrdinalIgnoreCase))
				{
					AccessTypeData = AccessTypeEntity.READ;
				}
				else if(this.accessTypeAsString.Equals("Read Write", StringComparison.OrdinalIgnoreCase))
				{
					AccessTypeData = AccessTypeEntity.READ_WRITE;
				}
			}
		}

		public IList<string> AaccessTypeOptions
		{
			get{ return accessTypeOptions; }
		}

		public IList<string> ShareTypePossible
		{
			get{ return shareTypePossible; }
		}
	}
}

/*
 * Settable service-level record whose fields start as empty strings; setting ServiceID also
 * derives ID.
 */
using System;

namespace NreAPI
{
	public class ServiceLevel
	{
		protected string _Description;

		protected string _ServiceID;

		protected string _Level;

		protected string _ID;

		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				_Description = value;
			}
		}

		public string ServiceID
		{
			get
			{
				return _ServiceID;
			}
			set
			{
				_ServiceID = value;
				// ID becomes the text after the last underscore: "HW_GOLD_36" gives "36", and a
				// value with no underscore gives itself. Null leaves ID unchanged.
				if (value != null)
				{
					string[] array = value.Split('_');
					if (array != null && array.Length > 0)
					{
						_ID = array[array.Length - 1];
					}
				}
			}
		}

		public string Level
		{
			get
			{
				return _Level;
			}
			set
			{
				_Level = value;
			}
		}

		public string ID => _ID;

		public ServiceLevel()
		{
			_Description = string.Empty;
			_ServiceID = string.Empty;
			_Level = string.Empty;
			_ID = string.Empty;
		}
	}
}

/*
 * Plain data holders. DCUserInfo is filled only by GenerateDCUserInfo, which copies three native
 * strings into read-only properties. CopyContentParam and QtyMatchParam carry public fields, and
 * the match map starts as null.
 */
using System.Collections.Generic;

namespace NreAPI
{
	public class DCUserInfo
	{
		protected string m_UserName;

		protected string m_Password;

		protected string m_Domain;

		public string UserName => m_UserName;

		public string Password => m_Password;

		public string Domain => m_Domain;

		internal DCUserInfo()
		{
		}

		/// <summary>
		/// Reads the strings at byte offsets 4, 8 and 12 of the native record and copies each into
		/// a new managed string for user name, password and domain.
		/// </summary>
		internal unsafe static DCUserInfo GenerateDCUserInfo(NXIDCUserInfo* info)
		{
			DCUserInfo dCUserInfo = new DCUserInfo();
			char* userName = Module1.GetString((ATL.am*)((long)info + 4L));
			dCUserInfo.m_UserName = new string(userName);
			char* password = Module1.GetString((ATL.am*)((long)info + 8L));
			dCUserInfo.m_Password = new string(password);
			char* domain = Module1.GetString((ATL.am*)((long)info + 12L));
			dCUserInfo.m_Domain = new string(domain);
			return dCUserInfo;
		}
	}
	public class CopyContentParam
	{
		public Device m_src;

		public List<Device> m_destinations;

		public Dictionary<string, List<string>> m_avoidAttrMap;

		public bool m_bRemovePreviousContent;
	}
	public class QtyMatchParam
	{
		public Dictionary<string, string> matchKeyValueMap;

		public QtyMatchParam()
		{
			matchKeyValueMap = null;
		}
	}
}

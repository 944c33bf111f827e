/*
 * Declares saving ECM login data with a toPersist flag and reading it back. Reading also reports
 * whether default credentials are in use.
 */
namespace ZenneLia.desktop.ecm.interfaces
{
	public interface IECMLoginXml
	{
		#region Methods...

		void PersistLoginData(bool toPersist, string loginXmlPath, string username, string password, string domain);

		void GetLoginPersistData(string loginXmlPath, ref bool isDefaultCredentials, 
			ref string username, ref string password, ref string domain);

		#endregion Methods...
	}
}

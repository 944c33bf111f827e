/*
 * Declares saving and reading CRM login data (username, password, token) in a login XML file,
 * where saving also takes a toPersist flag.
 */
namespace ZenneLia.desktop.crm.interfaces
{
	public interface ICRMLoginXml
	{
		#region Methods...

		void PersistLoginData(bool toPersist, string loginXmlPath, string username, string password, string token);

		void GetLoginPersistData(string loginXmlPath, ref string username, ref string password, ref string token);
		
		#endregion Methods...
	}
}

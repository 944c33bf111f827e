/*
 * Declares login settings tied to an XML path: username, password, token, domain and a
 * default-credentials flag.
 */
namespace RenveRix.common
{
    public interface ILoginXml
    {
        string XmlPath { get; }
        string Username { get; set; }
        string Password { get; set; }
        string Token { get; set; }
        bool UseDefaultCredentials { get; set; }

        string Domain { get; set; }
    }
}

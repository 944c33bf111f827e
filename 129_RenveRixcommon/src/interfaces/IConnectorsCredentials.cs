/*
 * Read-write connector credentials: username, password, token, domain and a default-credentials
 * flag.
 */
namespace RenveRix.common.interfaces
{
    public interface IConnectorsCredentials
    {
        bool DefaultCredentials { get; set; }
        string Domain { get; set; }
        string Password { get; set; }
        string Token { get; set; }
        string Username { get; set; }
    }
}

/*
 * Plain settable data holder with no logic; strings start null and the flag false until assigned.
 */
namespace SharePointConnector
{
    public class LoginResult
    {
        public string SharePointSite { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool IsDefaultCredentials { get; set; }
        public string Domain { get; set; }
    }
}

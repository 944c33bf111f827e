/*
 * Holds a project's check-out status, the user holding the check-out, the logged-on user and an
 * error text.
 */
namespace ZenneLia.desktop.ecm
{
    public class GetProjectCheckOutStatusResult
    {
        public DxProjectCheckOutStatus CheckOutStatus { get; set; }
        public string CheckOutUserName { get; set; }
        public string LoggedOnUserName { get; set; }
        public string ErrorMessage { get; set; }
    }
}

using System;
using System.Net.Mail;

namespace SyriVo.Helpers
{
    /// <summary>
    /// Tells whether a user name is an email address (AuthService signs in with one unless IsCisco).
    /// </summary>
    public static class EmailAddressValidator
    {
        public static bool IsValid(string emailAddress)
        {
            if (string.IsNullOrWhiteSpace(emailAddress))
                return false;

            try
            {
                var address = new MailAddress(emailAddress);
                // MailAddress also accepts "Name <a@b.c>"; only the bare address counts.
                return address.Address == emailAddress.Trim() && address.Host.Contains(".");
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}

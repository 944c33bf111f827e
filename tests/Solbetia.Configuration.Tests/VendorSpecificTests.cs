/*
 * Checks that the Riverbed vendor model loads a password stored as Base64 of UTF-8 bytes, accents
 * included. Stored in another encoding, the accents would come back changed.
 */
using System;
using System.Text;
using Microsoft.Win32;
using Solbetia.Configuration.Models;
using Xunit;

namespace Solbetia.Configuration.Tests
{
    public class VendorSpecificTests
    {
        const string RiverbedKey = @"SOFTWARE\SolbeTia\Solbetia DesignXpert\Riverbed";

        [Fact]
        public void RiverbedPassword_WithAccentsLoadsBackUnchanged()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RiverbedKey))
                {
                    key.SetValue("Username", "partner");
                    // Accented characters take more than one UTF-8 byte each, so they only survive
                    // if Load decodes them as UTF-8.
                    key.SetValue("Password", Convert.ToBase64String(Encoding.UTF8.GetBytes("Kennwört-é")));
                }
                var model = new VendorSpecificRiverbedModel();

                model.Load();

                Assert.Equal("partner", model.UserName);
                Assert.Equal("Kennwört-é", model.Password);
            }
            finally
            {
                // Deletes the key even when an assertion fails.
                Registry.CurrentUser.DeleteSubKeyTree(RiverbedKey, false);
            }
        }
    }
}

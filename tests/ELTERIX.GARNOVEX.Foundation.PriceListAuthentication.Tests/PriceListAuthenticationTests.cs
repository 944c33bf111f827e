/*
 * Builds a config folder with an infolog that includes Vendors.xml, which names online vendor 297
 * and its price-list path, plus a library database of price-list rows, then starts a local vendor
 * portal that accepts one user. ApplyVendorCredentials and ValidatePriceListOnStartUp are checked
 * by whether they write or delete the vendor's price-list file under that folder. xUnit creates
 * the class once per test, so the constructor and Dispose bracket each test and the portal,
 * registry key and folder do not carry over.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

namespace ELTERIX.GARNOVEX.Foundation.PriceListAuthentication.Tests
{
    /// <summary>
    /// A vendor's partner login (PriceListAdapter.ApplyVendorCredentials) and the host's start-up check of the stored
    /// one (ValidatePriceListOnStartUp) against the vendor portal stand-in on 127.0.0.1 (App.config RiverbedLoginUrl), with the host's library
    /// database beside the host and the infolog naming the vendor's price-list file.
    /// </summary>
    public class PriceListAuthenticationTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(PriceListAuthenticationTests).Assembly.Location);
        /// <summary>
        /// Static, so every test shares the name; Dispose deletes the folder after each test and
        /// the next constructor creates it again.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "plauth-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// On a 64-bit OS the Wow6432Node path is the 32-bit view of HKLM.
        /// </summary>
        private static readonly string Key = Environment.Is64BitOperatingSystem
            ? @"SOFTWARE\Wow6432Node\SolbeTia\Solbetia DesignXpert\Riverbed" : @"SOFTWARE\SolbeTia\Solbetia DesignXpert\Riverbed";
        private static readonly string PriceListFile = Path.Combine(Folder, "Solbetia", "DesignXpert", "PriceList", "Riverbed.xml");
        private readonly VendorPortal.VendorPortal portal = new VendorPortal.VendorPortal(47391, new Dictionary<string, string> { ["partner"] = "s3cret" });

        public PriceListAuthenticationTests()
        {
            // Points the per-user configuration folder at Folder, so the infolog and vendor files
            // written below are the ones the code under test finds.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            string favorites = Path.Combine(Folder, "Solbetia", "DesignXpert", "Favorites");
            Directory.CreateDirectory(favorites);
            new XElement("Infolog", new XElement("customizedMenus", new XElement("includeFile", new XAttribute("fileName", "Vendors.xml"))))
                .Save(Path.Combine(favorites, "Infolog.xml"));
            // The vendor's path starts with a backslash and is taken under Folder, which is where
            // PriceListFile expects the result.
            new XElement("Vendors", new XElement("OnlinePricing", new XElement("OnlineVendor", new XAttribute("id", 297),
                new XAttribute("path", @"\Solbetia\DesignXpert\PriceList\Riverbed.xml")))).Save(Path.Combine(Folder, "Solbetia", "DesignXpert", "Vendors.xml"));
            string library = Path.Combine(Dir, "Library.sqlite");
            // The database is rebuilt for each test; deleting a file that is not there raises
            // nothing.
            File.Delete(library);
            using (SQLiteConnection c = new SQLiteConnection("Data Source=" + library))
            using (SQLiteCommand cmd = new SQLiteCommand("CREATE TABLE TBL_PRICE_LISTS (PL_ID_VENDOR INT, VENDOR_ID INT);" +
                " INSERT INTO TBL_PRICE_LISTS VALUES (51, 297), (52, 297), (60, 12);", c))
            {
                c.Open();
                cmd.ExecuteNonQuery();
            }
            portal.Start();
        }

        public void Dispose()
        {
            portal.Stop();
            // false: no error when the test stored no login and the key was never created.
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
            // Releases pooled connections that could keep Library.sqlite open.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(Folder, true);
        }

        private static void StoreLogin(string user, string password)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Key))
            {
                key.SetValue("Username", user);
                // The password is stored as Base64 of its ASCII bytes, the form the start-up check
                // reads back.
                key.SetValue("Password", Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(password)));
            }
        }

        [Fact]
        public void TheVendorsPriceListsAreUnlockedForAnAcceptedUserAndRemovedForARefusedOne()
        {
            string err = null;
            Assert.True(PriceListAdapter.ApplyVendorCredentials("Riverbed Technology", "partner", "s3cret", ref err));
            Assert.Equal(new[] { "51", "52" }, XDocument.Load(PriceListFile).Descendants("PriceList").Select(p => p.Attribute("id").Value));

            // A refused login after an accepted one deletes the file the accepted one wrote.
            Assert.False(PriceListAdapter.ApplyVendorCredentials("Riverbed Technology", "partner", "wrong", ref err));
            Assert.False(File.Exists(PriceListFile));
        }

        [Fact]
        public void StartUpChecksTheStoredLogin()
        {
            StoreLogin("partner", "s3cret");
            // Reads the login StoreLogin put in the registry; the portal accepts it, so the
            // price-list file is written.
            PriceListAdapter.ValidatePriceListOnStartUp();
            Assert.True(File.Exists(PriceListFile));
        }

        [Fact]
        public void CredentialsWithAMissingPartOrAnUnknownVendorAreRefusedWithTheReason()
        {
            string err = null;
            Assert.False(PriceListAdapter.ApplyVendorCredentials("Riverbed Technology", "partner", "", ref err));
            // err receives the reason; only its opening is fixed, so StartsWith is used.
            Assert.StartsWith("One or more authentication parameters are invalid", err);
            // A vendor with no authentication support is refused with a message that names it.
            Assert.False(PriceListAdapter.ApplyVendorCredentials("Acme", "partner", "s3cret", ref err));
            Assert.Equal("The vendor Acme does not support authentication yet. Please contact Solbetia technical support team.", err);
        }
    }
}

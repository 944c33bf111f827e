// Stand-in for Cisco's product, software, security-advisory, field-notice and customer databases behind the CDS
// services: read from the CSV files under Data/ (lines starting with '#' are comments).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace CdsServer
{
    public class Product
    {
        public string Id, Family, Type, EoxId, BulletinNumber, BulletinName, MigrationPid;
        public DateTime? EndOfSale, EndOfSupport;
    }

    public class Release
    {
        public string Type, Version, EoxId, BulletinNumber;
        public DateTime? EndOfSale, EndOfLife;
        public string[] PsirtIds;
    }

    public class Advisory { public string Id, Headline, DocumentNumber, Revision; public DateTime? FirstPublished, LastUpdated; }
    public class FieldNotice { public string Id, ProductId, Name, Caveat; public DateTime? FirstPublish; }
    public class Customer { public string Name, Address, City, State, Country, PostalCode, Theatre, Vertical, Segment; }

    public class Catalog
    {
        public List<Product> Products = new List<Product>();
        public List<Release> Releases = new List<Release>();
        public List<Advisory> Advisories = new List<Advisory>();
        public List<FieldNotice> FieldNotices = new List<FieldNotice>();
        public List<Customer> Customers = new List<Customer>();

        public static Catalog Load(string dir)
        {
            var c = new Catalog();
            foreach (var f in Rows(dir, "products.csv"))
                c.Products.Add(new Product { Id = f[0], Family = f[1], Type = f[2], EoxId = Blank(f[3]), BulletinNumber = f[4], BulletinName = f[5],
                    EndOfSale = Date(f[6]), EndOfSupport = Date(f[7]), MigrationPid = Blank(f[8]) });
            foreach (var f in Rows(dir, "software.csv"))
                c.Releases.Add(new Release { Type = f[0], Version = f[1], EoxId = Blank(f[2]), BulletinNumber = f[3], EndOfSale = Date(f[4]), EndOfLife = Date(f[5]),
                    PsirtIds = f[6].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries) });
            foreach (var f in Rows(dir, "psirt.csv"))
                c.Advisories.Add(new Advisory { Id = f[0], Headline = f[1], DocumentNumber = f[2], FirstPublished = Date(f[3]), LastUpdated = Date(f[4]), Revision = f[5] });
            foreach (var f in Rows(dir, "fieldnotices.csv"))
                c.FieldNotices.Add(new FieldNotice { Id = f[0], ProductId = f[1], Name = f[2], FirstPublish = Date(f[3]), Caveat = f[4] });
            foreach (var f in Rows(dir, "customers.csv"))
                c.Customers.Add(new Customer { Name = f[0], Address = f[1], City = f[2], State = f[3], Country = f[4], PostalCode = f[5], Theatre = f[6], Vertical = f[7], Segment = f[8] });
            return c;
        }

        public Product Product(string partNumber) { return Products.FirstOrDefault(p => p.Id == partNumber); }
        public Release Release(string version) { return Releases.FirstOrDefault(r => r.Version == version); }

        static IEnumerable<string[]> Rows(string dir, string file)
        {
            return File.ReadAllLines(Path.Combine(dir, file)).Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(',').Select(s => s.Trim()).ToArray());
        }

        static string Blank(string s) { return string.IsNullOrEmpty(s) ? null : s; }

        static DateTime? Date(string s)
        {
            return string.IsNullOrEmpty(s) ? (DateTime?)null : DateTime.ParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}

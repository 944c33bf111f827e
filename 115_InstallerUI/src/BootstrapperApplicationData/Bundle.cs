using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace BootstrapperApplicationData
{
    public enum PackageType
    {
        Exe,
        Msi,
        Msp,
        Msu
    }

    /// <summary>
    /// One package of the bundle as Burn describes it to the bootstrapper application.
    /// </summary>
    public class Package
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public PackageType Type { get; set; }
    }

    /// <summary>
    /// The bundle's data that Burn writes beside the bootstrapper application
    /// (BootstrapperApplicationData.xml): its name and its packages (WixPackageProperties).
    /// </summary>
    public class Bundle
    {
        public const string DATA_FILE_NAME = "BootstrapperApplicationData.xml";

        public string Name { get; set; }

        public IList<Package> Packages { get; set; } = new List<Package>();

        public static Bundle Load(string dataFile)
        {
            XElement root = XDocument.Load(dataFile).Root;
            XElement bundle = root.Elements().FirstOrDefault(e => e.Name.LocalName == "WixBundleProperties");
            return new Bundle
            {
                Name = bundle == null ? null : (string)bundle.Attribute("DisplayName"),
                Packages = root.Elements().Where(e => e.Name.LocalName == "WixPackageProperties").Select(e => new Package
                {
                    Id = (string)e.Attribute("Package"),
                    DisplayName = (string)e.Attribute("DisplayName"),
                    Description = (string)e.Attribute("Description"),
                    Type = (PackageType)System.Enum.Parse(typeof(PackageType), (string)e.Attribute("PackageType"), true)
                }).ToList()
            };
        }

        /// <summary>
        /// The data beside the given assembly (the bootstrapper application's folder).
        /// </summary>
        public static Bundle LoadBeside(System.Reflection.Assembly assembly)
        {
            return Load(Path.Combine(Path.GetDirectoryName(assembly.Location), DATA_FILE_NAME));
        }
    }
}

/*
 * Holds software details deserialized from XML: host, product model and name, plus packages with a
 * name and a comment. GetSoftwareVersion extracts version text from one package's comment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace NDEngine.Juniper
{
    internal class JuniperVersionParser
    {
        public List<SoftwareInformation> Softwares { get; set; }
    }

    [System.Serializable()]
    [XmlRoot("software-information")]
    public class SoftwareInformation
    {
        [XmlIgnore]
        public string NodeName { get; set; }
        [XmlElement("host-name")]
        public string HostName { get; set; }
        [XmlElement("product-model")]
        public string ProductModel { get; set; }
        [XmlElement("product-name")]
        public string ProductName { get; set; }
        [XmlElement("package-information")]
        public PackageInformation[] Packages { get; set; }
        public string GetSoftwareVersion()
        {
            // Returns an empty string when there are no packages. Returns null when no package has
            // the matched name. More than one match makes SingleOrDefault throw.
            if (Packages == null)
            {
                return "";
            }
            var junosVersion = (from p in this.Packages where p.Name == "junos" select p.Comment).SingleOrDefault();
            if (!string.IsNullOrEmpty(junosVersion))
            {
                // Takes the bracketed text that ends the comment, so "Base OS [X1]" gives X1. The
                // match is greedy, so "a [b] [c]" gives "b] [c". Without a trailing bracket, the
                // whole comment is returned.
                var m = Regex.Match(junosVersion, @"\[(?<VER>.+)\]$");
                if (m.Success)
                {
                    junosVersion = m.Groups["VER"].Value;
                }
            }
            return junosVersion;
        }

        public override string ToString()
        {
            return NDJuniperParserCLI.ToString(this);
        }
    }

    [System.Serializable()]
    public class PackageInformation
    {
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("comment")]
        public string Comment { get; set; }

        public override string ToString()
        {
            return NDJuniperParserCLI.ToString(this);
        }
    }

}

/*
 * Holds the names the client uses to find its settings: the app config key naming the endpoint XML
 * file, the XML element for each endpoint kind, the attribute holding a URL, and a few fixed
 * strings.
 */
namespace DravoVex.Client.classes
{
    public  class DravoVexConsts
    {
        public enum EndPointItem
        {
            Realm,
            Identity,
            Upload,

        }

        public static readonly string TOKEN_IDENTITY = "Requesting identity token";

        public static readonly string DX_CLOUD_TRANSACTION = "DravoVexTransaction";

        public class ConfigFile
        {
            public ConfigFile()
            { }

            public static string XmlFileName = "XmlFileName";
            public static string ZipCapacityDefault = "ZipCapacityDefault";
        }

        public class DravoVexXml
        {
            /// <summary>
            /// Maps each endpoint kind to the XML element that holds its URL; a value outside the
            /// three listed ones gives an empty name.
            /// </summary>
            public static string GetEndPointTagName(EndPointItem endPointName)
            {
                string matchTagName = "";
                switch (endPointName)
                {
                    case EndPointItem.Realm:
                        matchTagName = "endPointRealm";
                        break;
                    case EndPointItem.Identity:
                        matchTagName = "endPointUrl";
                        break;
                    case EndPointItem.Upload:
                        matchTagName = "centralStorage";
                        break;
                }
                return matchTagName;
            }

            public DravoVexXml()
            { }

            public static string UrlAttributeName = "url";
        }
    }
}

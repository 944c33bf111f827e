/*
 * Describes the help config XML and turns its text into objects. AllScreens is the root, with one
 * WebServer element and repeated Screen elements, each mapped to a ScreenModel. DeserializeObject
 * builds any such type from a string and returns null on any failure.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace DaldeTix
{
    public class ScreenModel
    {
        [XmlElement("ScreenName")]
        public string ScreenName
        {
            get;
            set;
        }

        [XmlElement("OnlineFilePath")]
        public string OnlineFilePath
        {
            get;
            set;
        }

        [XmlElement("OfflineFilePath")]
        public string OfflineFilePath
        {
            get;
            set;
        }

    }

    [XmlType(AnonymousType = true)]
    public class AllScreens
    {
        public AllScreens()
        {
            // Starts with an empty list, so a config with no Screen elements still gives a usable,
            // empty collection.
            Screens = new List<ScreenModel>();
        }

        [XmlElement("WebServer")]
        public string WebServer
        {
            get; 
            set;
        }

        /// <summary>
        /// Placed on a list, this attribute makes each Screen element a direct child of the root
        /// rather than wrapping them in a container element.
        /// </summary>
        [XmlElement("Screen")]
        public List<ScreenModel> Screens
        {
            get;
            set;
        }
    }

    public class XMLHandler
    {
        public static T DeserializeObject<T>(string xml) where T : class
        {
            MemoryStream memStream = new MemoryStream();
            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(T));
                memStream = new MemoryStream(Encoding.ASCII.GetBytes(xml));
                return (T)deserializer.Deserialize(memStream);
            }
            catch
            {
                return default(T);
            }
            finally
            {
                try
                {
                    memStream.Close();
                    memStream.Dispose();
                }
                catch
                {
                }
            }
        }
    }
}

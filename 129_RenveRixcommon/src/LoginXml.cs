/*
 * Keeps login and proxy-credential settings in an XML file whose path is given at construction. It
 * reads and writes them through the config, Username and XmlCredentials object tree, which the
 * generic serializer base class maps to XML. Getters walk that tree and return an empty string, or
 * false, when a level is missing, so a read never needs every element to be present. Password and
 * token are kept encrypted and are decrypted through Helper.Instance on every read. Every setter
 * changes the tree and then calls Serialize(), so each assignment is written to the file at once.
 */
using System;
using System.Xml.Schema;
using RenveRix.common.xml;
namespace RenveRix.common
{
    public class LoginXml : RenveRix.common.xml.ElterixXmlSerializer<config>, RenveRix.common.ILoginXml
    {
        private LoginXml _me=null;
        private string _xmlPath="";
        public LoginXml(string xmlPath)
        {
            // The path is stored before Init() because SetXmlFilePath, which hands the path to the
            // base class, reads this field.
            _xmlPath = xmlPath;
            Init();
        }

        protected override void SetXmlFilePath()
        {
            //this function just sets the path of the xml file, all the rest is done in the base class
            XmlFilePath = _xmlPath;
        }

        /// <summary>
        /// a getter for the xml path of the login xml
        /// </summary>
        public string XmlPath { get { return _xmlPath; } }

        /// <summary>
        /// the user name saved in xml
        /// </summary>
        public string Username
        {
            get
            {                
                if (MySerializeObject != null && MySerializeObject.Username != null)
                {
                    // A null or empty attribute value gives "" as well, so callers get "" and
                    // never null.
                    if(! string.IsNullOrEmpty( MySerializeObject.Username.Value)) return MySerializeObject.Username.Value;
                    else return "";
                }
                else
                {
                    return "";
                }
            }
            // Unlike the getter, this writes into the tree without null checks, so it needs
            // MySerializeObject and its Username to exist, as the config constructor provides.
            set { MySerializeObject.Username.Value = value; Serialize(); }
        }

        /// <summary>
        /// the user password saved in xml. it is an encoded string
        /// </summary>
        public string Password
        {
            get
            {
                if (MySerializeObject != null && MySerializeObject.Username != null && MySerializeObject.Username.Credentials != null)
                {
                    if (string.IsNullOrEmpty(MySerializeObject.Username.Credentials.Password)) return "";
                    else return RenveRix.common.Helper.Instance.Decrypt(MySerializeObject.Username.Credentials.Password);
                }
                else return "";
            }
            set 
            {
                // A null or empty value is stored as "" rather than being encrypted, and the
                // getter maps "" back to "" without calling Decrypt.
                if (!string.IsNullOrEmpty(value)) MySerializeObject.Username.Credentials.Password = RenveRix.common.Helper.Instance.Encrypt(value);
                else MySerializeObject.Username.Credentials.Password = "";
                Serialize(); 
            }
        }

        public string Token
        {
            get
            {
                if (MySerializeObject != null && MySerializeObject.Username != null && MySerializeObject.Username.Credentials != null)
                {
                    if (string.IsNullOrEmpty(MySerializeObject.Username.Credentials.Token)) return "";
                    else return RenveRix.common.Helper.Instance.Decrypt(MySerializeObject.Username.Credentials.Token);
                }
                else return "";
            }
            set
            {
                // Same rule as Password: empty input stores "", and anything else is stored
                // encrypted.
                if (!string.IsNullOrEmpty(value)) MySerializeObject.Username.Credentials.Token = RenveRix.common.Helper.Instance.Encrypt(value);
                else MySerializeObject.Username.Credentials.Token = "";
                Serialize();
            }
        }



        /// <summary>
        /// Whether or not to use default credentials of current user to fir proxy authentication
        /// </summary>
        public bool UseDefaultCredentials
        {
            get
            {
                if (MySerializeObject != null && MySerializeObject.Username != null && MySerializeObject.Username.Credentials!=null)
                {
                    // A missing or empty attribute counts as true, while a missing credentials
                    // element gives false.
                    if (string.IsNullOrEmpty(MySerializeObject.Username.Credentials.UseDefaultCredentials)) return true;
                    else 
                    {
                        string b=MySerializeObject.Username.Credentials.UseDefaultCredentials;
                        // "true" matches in any case, so the "True" written by the setter reads
                        // back as true, and "1" is also accepted; any other text, such as "yes",
                        // gives false.
                        if (b.ToLower() == "true" || b == "1") return true;
                        else return false;
                    }
                }
                else return false;
            }
            set
            {
                // bool.ToString() writes "True" or "False", which the getter's lowercase
                // comparison accepts.
                MySerializeObject.Username.Credentials.UseDefaultCredentials = value.ToString();
                Serialize();
            }
        }

        /// <summary>
        /// proxy authentication domain
        /// </summary>
        public string Domain
        {
            get
            {

                if (MySerializeObject != null && MySerializeObject.Username != null && MySerializeObject.Username.Credentials != null)
                {
                    if (string.IsNullOrEmpty(MySerializeObject.Username.Credentials.Domain)) return "";
                    else return MySerializeObject.Username.Credentials.Domain;
                }
                else return "";
            }
            set
            {
                // Null is stored as "", so Domain reads back as "".
                if(!string.IsNullOrEmpty(value)) MySerializeObject.Username.Credentials.Domain = value;
                else MySerializeObject.Username.Credentials.Domain = "";
                Serialize();
            }
        }
    }

    /// <summary>
    /// Root of the XML document; by default XmlSerializer names the root element after this class,
    /// "config".
    /// </summary>
    [Serializable]
    public class config
    {
        [System.Xml.Serialization.XmlElement("username")]
        public Username Username;

        public config()
        {
            // Creating Username here gives a new config a full object chain, which the setters
            // write into.
            this.Username = new Username();
        }
    }

    [Serializable]
    public class Username
    {
        [System.Xml.Serialization.XmlElement("credentials")]
        public XmlCredentials Credentials;

        /// <summary>
        /// Written as the value attribute of the username element, next to the credentials child
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("value")]
        public string Value
        {
            get { return _value; }
            set { _value=value;}
        }

        private string _value="";
        public Username()
        {
            this.Credentials = new XmlCredentials();
            _value = "";
        }
    }


    [Serializable]
    public class XmlCredentials
    {
        public XmlCredentials()
        {

        }

        /// <summary>
        /// Attributes of the credentials element; password and token hold the encrypted text
        /// produced by LoginXml, not the plain value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("password")]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        [System.Xml.Serialization.XmlAttribute("token")]
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }
        
        [System.Xml.Serialization.XmlAttribute("useDefaultCredentials")]
        public string UseDefaultCredentials
        {
            get { return _useDefaultCredentials; }
            set { _useDefaultCredentials = value; }
        }

        [System.Xml.Serialization.XmlAttribute("domain")]
        public string Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        /// <summary>
        /// Fields start as "" instead of null, so an unset attribute is written as an empty
        /// attribute rather than left out.
        /// </summary>
        private string _password = "";
        private string _token = "";
        
        private string _useDefaultCredentials = "";
        private string _domain = "";


    }
}

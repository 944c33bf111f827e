/*
 * Base class that keeps one object of type T in sync with an XML file through XmlSerializer. A
 * subclass sets XmlFilePath in SetXmlFilePath, then Init loads the file into SerializeObject, and
 * Serialize writes the object back to the same path.
 */
using System;
using System.Xml;
using System.IO;

namespace RenveRix.common.xml
{
    public abstract class ElterixXmlSerializer<T>
    {
        private string _xmlFilePath;
        /// <summary>
        /// Must assign XmlFilePath, because Init calls it before loading; an empty path leaves the
        /// object unloaded.
        /// </summary>
        protected abstract void SetXmlFilePath();
        protected T MySerializeObject;

        protected bool Init()
        {
            SetXmlFilePath();
            Deserialize();
            return true;

        }


        public string XmlFilePath
        {
            get { return _xmlFilePath; }
            set { _xmlFilePath = value; }
        }

        public T SerializeObject
        {
            get { return MySerializeObject; }
        }

        private void Deserialize()
        {
            try
            {
                System.Xml.Serialization.XmlSerializer deserializer = null;
                // With no path nothing is read, and MySerializeObject keeps its current value.
                if (String.IsNullOrEmpty(_xmlFilePath))
                    return;
                // A missing file is first created, together with its directory, holding a freshly
                // constructed T. T therefore needs a public parameterless constructor. The new
                // file is then read back like any other.
                if (!File.Exists(_xmlFilePath))
                {

                    System.IO.FileInfo fi = new System.IO.FileInfo(_xmlFilePath);

                    if (!Directory.Exists(fi.DirectoryName)) Directory.CreateDirectory(fi.DirectoryName);

                    deserializer = new System.Xml.Serialization.XmlSerializer(typeof(T));


                    using (TextWriter tw = new StreamWriter(_xmlFilePath))
                    {
                        deserializer.Serialize(tw, Activator.CreateInstance(typeof(T)));
                    }
                }
                else
                {
                    deserializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

                }

                // A FileStream is needed to read the XML document.
                FileStream fs = new FileStream(_xmlFilePath, FileMode.Open, FileAccess.Read);
                // Any exception, including a malformed file, is passed on to the caller and leaves
                // MySerializeObject at its previous value, default(T) on first load. The stream is
                // then left unclosed.
                MySerializeObject = (T)deserializer.Deserialize(fs);

                fs.Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected void Serialize()
        {
            System.Xml.Serialization.XmlSerializer serializer = null;
            serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));


            // Overwrites the whole file with the current state of MySerializeObject.
            TextWriter writer = new StreamWriter(_xmlFilePath);
            serializer.Serialize(writer, MySerializeObject);
            writer.Close();
        }

    }
}

using System.IO;
using System.Text;

namespace ZenraFen.RegistryUtils
{
    /// <summary>
    /// Writes the registry XML file as text, keeping the current indent level for xmlElement.
    /// </summary>
    class xmlWriter
    {
        private StreamWriter _writer;

        internal int IndentLevel { get; set; }

        public void open(string strPath)
        {
            _writer = new StreamWriter(strPath, false, new UTF8Encoding(false));
            _writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            IndentLevel = 0;
        }

        public void write(string strText)
        {
            _writer.Write(strText);
        }

        public void close()
        {
            _writer?.Close();
            _writer = null;
        }
    }
}

using System;
using System.Web.Services.Protocols;
using System.Xml;
namespace ZenraFen
{
    /// <summary>
    /// Represents a compressed xml.
    /// </summary>
    public class ElterixXmlCompressor
    {
        /// <summary>
        /// Represents the available compress types.
        /// </summary>
        public enum COMPRESS_TYPE
        {
            DONT_COMPRESS = 0,
            COMPRESS_ALLWAYS = 1,
            COMPRESS_BY_MIN_SIZE = 2
        }

        public ElterixXmlCompressor()
        {
        }

        /// <summary>
        /// Represents the minimum size of an xml that can be compressed.
        /// Meaning no compression if the size is smaller.
        /// </summary>
        public int MinSizeToCompress
        {
            get
            {
                return m_MinSizeToCompress;
            }
            set
            {
                m_MinSizeToCompress = value;

                // A negative size turns compression off and is stored as -1, so any negative value
                // reads back as -1. Zero means compress every message, and a positive value sets a
                // size threshold.
                if (m_MinSizeToCompress < 0)
                {
                    m_CompressType = COMPRESS_TYPE.DONT_COMPRESS;
                    m_MinSizeToCompress = -1;               
                }
                else if (m_MinSizeToCompress == 0)
                {
                    m_CompressType = COMPRESS_TYPE.COMPRESS_ALLWAYS;
               }                            
                else
                {
                    m_CompressType = COMPRESS_TYPE.COMPRESS_BY_MIN_SIZE;
                }
            }
        }
        /// <summary>
        /// The compress type is worked out only in the setter, so a new instance does not compress
        /// until MinSizeToCompress is assigned, even though this field starts at 0.
        /// </summary>
        private int m_MinSizeToCompress = 0;

        /// <summary>
        /// Returns the compresstype for this compressor.
        /// </summary>
        public COMPRESS_TYPE CompressType
        {
            get
            {
                return m_CompressType;
            }
        }
        private COMPRESS_TYPE m_CompressType = COMPRESS_TYPE.DONT_COMPRESS;

        /// <summary>
        /// Compress the given xml node.
        /// </summary>
        public bool Compress(ref XmlNode xNode)
        {
            // Are we supporting compression in this xml mesage.
            XmlNode xBody = xNode.SelectSingleNode("body");
            XmlNode xHeader = xNode.SelectSingleNode("header");

            // A node without both a body and a header is left as it is, and this still counts as
            // success.
            if(xBody == null || xHeader == null)
                return true;

            // No compression is needed.
            if (CompressType == COMPRESS_TYPE.DONT_COMPRESS)
                return true;

            // If we have compress by size, check the minimum size to compress.
            if (CompressType == COMPRESS_TYPE.COMPRESS_BY_MIN_SIZE)
            {
                // The current message is smaller than the minimum so no compression ocure.
                if (xNode.OuterXml.Length < MinSizeToCompress)
                    return true;
            }

            // Compress.
            string s;
            // Reaching here with COMPRESS_BY_MIN_SIZE means the whole node's OuterXml, header
            // included, is at least MinSizeToCompress characters. With 500, a 499-character
            // message is sent uncompressed.
            ICompressor compressor = CompressorFactory.GetCompressor();

            // A failed compression returns false before anything is changed, so the node stays as
            // it was.
            if (!compressor.Compress(xBody, out s))
                return false;

            // Tell the world that it is comporessed.
            xBody.InnerXml = s;

            // Mark the node to set compress
            XmlNode xCompress = xBody.OwnerDocument.CreateElement("compress");
            // The header gets a compress element with the exact text "true". IsCompressed compares
            // that text exactly, so Decompress only reverses bodies marked this way.
            XmlNode compressValue = xBody.OwnerDocument.CreateTextNode("true");
            xCompress.AppendChild(compressValue);
            
            // Add to the header.
            xHeader.AppendChild(xCompress);
 
            return true;
        }

        /// <summary>
        /// Decompress the given xml node.
        /// </summary>
        public bool Decompress(ref XmlNode xNode)
        {
            // Is it compressed at all?
            if (!IsCompressed(xNode))
                return true;

            // Get the compressed body.
            XmlNode xBody = xNode.SelectSingleNode("body");
            
            // A message that is marked as compressed but has no body counts as nothing to do.
            if (xBody == null)
                return true;

            // The body's inner markup is taken as the encoded payload that Compress wrote.
            string compressed = xBody.InnerXml;

            // Decompress.
            ICompressor compressor = CompressorFactory.GetCompressor();
            string raw;

            if (!compressor.Decompress(compressed, out raw))
                return false;

            // Tell the world that it is extract.
            xBody.InnerXml = raw;
            // The marker is removed only after the body is restored, so a failed decompression
            // leaves the message still marked as compressed.
            XmlNode xHeader = xNode.SelectSingleNode("header");
            XmlNode xCompress = xHeader.SelectSingleNode("compress");
            xHeader.RemoveChild(xCompress);

            return true;
        }

        /// <summary>
        /// Always returns true. The out string holds the exception text, the load error or the
        /// document markup, decompressed when possible.
        /// </summary>
        public bool DecompressElterixSoapMessage(SoapMessage message, out string sDecompressedMsgContent)
        {
            sDecompressedMsgContent = "";

            // A faulted message reports its exception text instead of its body.
            if (message.Exception != null)
            {
                sDecompressedMsgContent = message.Exception.ToString();
                return true;
            }

            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                xmlDoc.Load(message.Stream);
            }
            catch (Exception x)
            {
                sDecompressedMsgContent = x.ToString();
                return true;
            }

            XmlNamespaceManager nsMgr = new XmlNamespaceManager(xmlDoc.NameTable);

            // Only the first ElterixML element in document order is decompressed. The namespace
            // manager has no prefixes, so only an ElterixML element in no namespace matches.
            XmlNode xResp = xmlDoc.SelectSingleNode("//ElterixML[1]", nsMgr);

            if (xResp != null)
            {
                if (Decompress(ref xResp))
                {
                    sDecompressedMsgContent = xmlDoc.InnerXml;
                    return true;
                } 
            }

            sDecompressedMsgContent = xmlDoc.OuterXml;
            return true;
        }
 
        private bool IsCompressed(XmlNode xNode)
        {
            bool bIsCompress = false;
            // Determine if it is compress.
            XmlNode xHeader = xNode.SelectSingleNode("header");
            // A missing header means not compressed rather than an error.
            XmlNode xCompress = xHeader == null ? null : xHeader.SelectSingleNode("compress");

            if (xCompress != null)
            {
                // The comparison is exact and case-sensitive, so "True" or text with surrounding
                // whitespace is not treated as compressed.
                if (xCompress.InnerText == "true")
                    bIsCompress = true;
            }

            return bIsCompress;
        }

        
    }
}

/*
 * Constants for the XML tag names of a compressed document, plus an XPath built from them.
 */
namespace ZenraFen
{
    public class CompressorDefines
    {
        //Xml tags
        public static class XmlTags
        {
            public const string ROOT = "ElterixML";
            public const string HEADER = "header";
            public const string BODY = "body";
            public const string COMPRESS = "compress";
        }
        /// <summary>
        /// This evaluates to //ElterixML[1], which selects the first ElterixML element anywhere in
        /// the document.
        /// </summary>
        public const string XPath_ROOT = @"//" + XmlTags.ROOT + @"[1]";
    }
}

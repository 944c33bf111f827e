using System.Collections.Generic;
using System.Text;

namespace ZenraFen.RegistryUtils
{
    /// <summary>
    /// One XML element with its attributes, written through an xmlWriter.
    /// </summary>
    class xmlElement
    {
        private readonly string _strName;
        private readonly List<KeyValuePair<string, string>> _attributes = new List<KeyValuePair<string, string>>();

        public xmlElement(string strName)
        {
            _strName = strName;
        }

        public void setAttribute(string strName, string strValue)
        {
            _attributes.Add(new KeyValuePair<string, string>(strName, strValue ?? string.Empty));
        }

        //
        //Function: write
        //
        //Purpose:
        //  Writes the opening tag (or the whole element when bEmpty) at the writer's indent level.
        //Args:
        //  nIndent = change of the indent level after the tag (1 for a tag whose children follow)
        //  bEmpty = write a self-closing tag
        //  bNewLine = end the line after the tag
        //
        public void write(xmlWriter xmlw, int nIndent, bool bEmpty, bool bNewLine)
        {
            var sb = new StringBuilder(new string(' ', 2 * xmlw.IndentLevel));
            sb.Append('<').Append(_strName);
            foreach (var attribute in _attributes)
                sb.Append(' ').Append(attribute.Key).Append("=\"").Append(escape(attribute.Value)).Append('"');
            sb.Append(bEmpty ? "/>" : ">");
            if (bNewLine)
                sb.Append('\n');
            xmlw.write(sb.ToString());
            xmlw.IndentLevel += nIndent;
        }

        //
        //Function: writeClosingTag
        //
        //Purpose:
        //  Writes the closing tag.
        //Args:
        //  nIndent = change of the indent level before the tag (-1 to close a write(.., 1, ..))
        //  bInline = write the tag right after the content, without indenting
        //  bNewLine = end the line after the tag
        //
        public void writeClosingTag(xmlWriter xmlw, int nIndent, bool bInline, bool bNewLine)
        {
            xmlw.IndentLevel += nIndent;
            string indent = bInline ? string.Empty : new string(' ', 2 * xmlw.IndentLevel);
            xmlw.write(indent + "</" + _strName + ">" + (bNewLine ? "\n" : string.Empty));
        }

        private static string escape(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;")
                    .Replace("\r", "&#xD;").Replace("\n", "&#xA;").Replace("\t", "&#x9;");
        }
    }
}

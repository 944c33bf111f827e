// Stands in for Word's COM automation (Microsoft.Office.Interop.Word): Word is not to be had here, so the
// application opens the document file only to check it is there; refreshing a table of contents (page
// numbers Word lays out) is a plain no-op, and Save/Quit leave the file as it is.
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public partial class Application
    {
        public Documents Documents { get; } = new Documents();

        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }
    }

    public partial class Documents
    {
        public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly,
            ref object addToRecentFiles, ref object passwordDocument, ref object passwordTemplate, ref object revert,
            ref object writePasswordDocument, ref object writePasswordTemplate, ref object format, ref object encoding,
            ref object visible, ref object openAndRepair, ref object documentDirection, ref object noEncodingDialog,
            ref object xmlTransform)
        {
            if (!File.Exists((string)fileName))
                throw new FileNotFoundException("Word could not open the document.", (string)fileName);
            return new Document { FileName = (string)fileName };
        }
    }

    public partial class Document
    {
        public TablesOfContents TablesOfContents { get; } = new TablesOfContents();

        public void Save() { }
    }

    public partial class TablesOfContents
    {
        public TableOfContents this[int index] => new TableOfContents();
    }

    public partial class TableOfContents
    {
        public void Update() { }
    }
}

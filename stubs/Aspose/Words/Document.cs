// Stand-in for Aspose.Words.Document: reads the paragraphs of a .docx through the Open XML SDK and saves
// them as a text PDF. Binary .doc files are not read by the stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public class Document
    {
        private readonly List<string> _paragraphs;

        public Document(string fileName)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("Could not find file.", fileName);
            try
            {
                using (var doc = WordprocessingDocument.Open(fileName, false))
                    _paragraphs = doc.MainDocumentPart.Document.Body.Descendants<Paragraph>().Select(p => p.InnerText).ToList();
            }
            catch (FileFormatException ex)
            {
                throw new NotSupportedException("The stand-in reads only Word 2007 (.docx) documents.", ex);
            }
        }

        /// <summary>The format follows the file's extension; the stand-in writes PDF.</summary>
        public void Save(string fileName)
        {
            if (!string.Equals(Path.GetExtension(fileName), ".pdf", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("The stand-in saves documents as PDF only.");
            Aspose.TextPdf.Write(fileName, _paragraphs, false);
        }
    }
}

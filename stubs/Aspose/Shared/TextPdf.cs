// Part of the Aspose stand-in: writes lines of text as a plain PDF (Helvetica, paginated), which is what
// the stand-in's "save as PDF" produces for workbooks and Word documents.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Aspose
{
    internal static class TextPdf
    {
        public static void Write(string fileName, IEnumerable<string> lines, bool landscape)
        {
            int width = landscape ? 842 : 595, height = landscape ? 595 : 842;
            const int fontSize = 10, lead = 12, margin = 40;
            int perPage = (height - 2 * margin) / lead;

            var pages = new List<List<string>> { new List<string>() };
            foreach (string line in lines)
            {
                if (pages[pages.Count - 1].Count == perPage) pages.Add(new List<string>());
                pages[pages.Count - 1].Add(line);
            }

            var objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            var kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++) kids.Append(4 + 2 * i).Append(" 0 R ");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder();
                content.Append("BT /F1 ").Append(fontSize).Append(" Tf ").Append(lead).Append(" TL ")
                       .Append(margin).Append(' ').Append(height - margin).Append(" Td\n");
                foreach (string line in pages[i])
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }

            // Text is encoded as Windows-1252 for the unembedded Helvetica, so characters outside
            // that code page do not come out as themselves, while Aspose embeds fonts for its PDF
            // output.
            var enc = Encoding.GetEncoding(1252);
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                var offsets = new List<long>();
                void Put(string s) { byte[] b = enc.GetBytes(s); stream.Write(b, 0, b.Length); }
                Put("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(stream.Position);
                    Put((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = stream.Position;
                var table = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long offset in offsets) table.Append(offset.ToString("0000000000")).Append(" 00000 n \n");
                Put(table + "trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\t", "    ");
        }
    }
}

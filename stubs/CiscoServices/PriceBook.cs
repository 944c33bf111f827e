// Stand-in for Cisco's price list: the parts the stand-in knows, read from prices.csv.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace CiscoServices
{
    public class PriceBook
    {
        public class Part
        {
            public string PartNumber;
            public string Description;
            public decimal ListPrice;
            public string Kind;
        }

        readonly Dictionary<string, Part> parts = new Dictionary<string, Part>(StringComparer.OrdinalIgnoreCase);

        public static PriceBook Load(string file)
        {
            var book = new PriceBook();
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("PartNumber,")) continue;
                // The description may hold commas: the price and kind are the last two fields.
                var f = line.Split(',');
                if (f.Length < 4) continue;
                book.parts[f[0]] = new Part
                {
                    PartNumber = f[0],
                    Description = string.Join(",", f, 1, f.Length - 3),
                    ListPrice = decimal.Parse(f[f.Length - 2], CultureInfo.InvariantCulture),
                    Kind = f[f.Length - 1],
                };
            }
            return book;
        }

        /// <summary>Every part, in the order of the file.</summary>
        public IEnumerable<Part> All { get { return parts.Values; } }

        /// <summary>The part, or null when the part number is unknown.</summary>
        public Part Find(string partNumber)
        {
            Part p;
            return partNumber != null && parts.TryGetValue(partNumber.Trim(), out p) ? p : null;
        }
    }
}

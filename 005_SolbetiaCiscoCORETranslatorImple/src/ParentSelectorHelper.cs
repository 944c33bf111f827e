/*
 * Maps each second-column value of a two-column CSV file to the first-column values of its rows,
 * and returns those values by key, or null when the file or key is absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Solbetia.CiscoCORE.Translator.Implementation
{
	public class ParentSelectorHelper
	{
		private Dictionary<string, IEnumerable<string>> candidates;
		public ParentSelectorHelper(string filePath = null)
		{
			if (String.IsNullOrEmpty(filePath))
				filePath = Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName, "db", "Files", "Cisco", "ParentCandidates.csv");
			// Rows not splitting into exactly two fields, such as "a,b,c", are skipped.
			if (File.Exists(filePath))
				candidates = File.ReadAllLines(filePath)
					?.Select(cur => cur.Split(','))
					?.Where(cur => cur != null && cur.Count() == 2)
					?.GroupBy(cur => cur[1])
					?.ToDictionary(cur => cur.Key, cur => cur.Select(cur1 => cur1[0]));
		}

		public IEnumerable<string> GetParentCandidates(string key)
		{
			IEnumerable<string> result = null;
			candidates?.TryGetValue(key, out result);
			return result;
		}
	}
}

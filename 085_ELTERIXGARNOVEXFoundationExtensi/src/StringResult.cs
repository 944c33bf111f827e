/*
 * Holds one text read from the first column of a data reader and can trim known endings from it.
 */
using System.Data;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public class StringResult : IDBResult
    {
        public string Value { get; set; }

        public void Fill(IDataReader reader)
        {
            Value = reader[0].ToString();
        }

        /// <summary>
        /// Example: Value "AB-X" with endStrings ["-X"] and length 1 gives IndexOf 2, minus 1 is 1,
        /// leaving "A". The cut is made at the first occurrence of the ending, and later endings
        /// test the already shortened text. Max keeps the cut position at 0 or above.
        /// </summary>
        public void ChopEnd(string[] endStrings, int length)
        {
            foreach (var str in endStrings)
            {
                if (Value.EndsWith(str))
                    Value = Value.Substring(0, System.Math.Max(0, Value.IndexOf(str) - length));
            }
        }

        public override string ToString()
        {
            return Value;
        }
    }
}

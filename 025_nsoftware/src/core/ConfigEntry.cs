/*
 * Parses one configuration setting string into a name, an optional bracketed index and a value,
 * and converts the value on request. Text with an '=' is an assignment; text without one is a
 * query that keeps only the name. Values are trimmed and stripped of surrounding double quotes.
 * The typed getters throw InternalException code 202 when the text does not parse.
 */
namespace nsoftware.core
{
    using System;
    using nsoftware.core.j2cs;

    internal class ConfigEntry
    {
        private string name = null;
        /// <summary>
        /// Remains null for a query entry.
        /// </summary>
        private string value = null;
        private bool isQuery = false;
        /// <summary>
        /// Stays -1 unless the name carries a bracketed index.
        /// </summary>
        private int index = -1;

        public ConfigEntry(string setting)
        {
            if (setting == null || setting.Length == 0) return;
            int equals = setting.IndexOf("=");
            isQuery = equals == -1;
            if (isQuery)
            {
                name = setting.Trim();
            }
            else
            {
                name = Utils.Substring(setting, 0, equals).Trim();
                value = equals < setting.Length - 1 ? Utils.Substring(setting, equals + 1).Trim() : "";
                // For "abc" the text between the first and last quote is kept. With a single
                // quote, as in "abc, everything after it is kept. With no quote the whole value
                // stays.
                int start = value.IndexOf("\"") + 1;
                int end = value.LastIndexOf("\"");
                if (start > 0 && end < start) end = value.Length;
                if (start < 0) start = 0;
                if (end < 0) end = value.Length;
                value = Utils.Substring(value, start, end);
            }
            // Example: Name[2] = "abc" ends with name "Name", index 2 and value abc. A missing ']'
            // takes the rest of the name as the index, and empty brackets make Int32.Parse throw
            // FormatException.
            int open = name.IndexOf("[");

            if (open != -1)
            {
                int close = name.IndexOf("]", open);
                if (close < 0) close = name.Length;
                if (close != open) index = Int32.Parse(Utils.Substring(name, open + 1, close));
                name = Utils.Substring(name, 0, open) + (close == name.Length ? "" : Utils.Substring(name, close + 1));
            }
        }

        internal bool IsQuery()
        {
            return this.isQuery;
        }

        internal bool NameEquals(string other)
        {
            return Utils.EqualsIgnoreCase(this.name, other);
        }

        internal string GetName()
        {
            return this.name;
        }

        internal string GetValue()
        {
            return this.value;
        }

        internal string GetStringValue()
        {
            return this.value;
        }

        internal bool GetBoolValue()
        {
            // Accepts 1 and 0 only as exact text, and yes/no and true/false in any case; any other
            // text throws.
            if (this.value.Equals("1") || Utils.EqualsIgnoreCase(this.value, "yes") || Utils.EqualsIgnoreCase(this.value, "true"))
            {
                return true;
            }
            if (this.value.Equals("0") || Utils.EqualsIgnoreCase(this.value, "no") || Utils.EqualsIgnoreCase(this.value, "false"))
            {
                return false;
            }
            throw new InternalException(202, "Error parsing boolean value [" + this.value + "]");
        }

        internal int GetIntValue()
        {
            string text = this.value.Trim();
            try
            {
                // A 0x or 0X prefix selects hex, so "0x1F" gives 31. Other text is parsed as a
                // 64-bit number and then cast to int.
                return text.StartsWith("0x") || text.StartsWith("0X") ? (int) Utils.ParseHex(Utils.Substring(text, 2)) : (int) Int64.Parse(text);
            }
            catch (Exception)
            {
                throw new InternalException(202, "Error parsing integer value [" + text + "]");
            }
        }

        internal long GetLongValue()
        {
            try
            {
                return Int64.Parse(this.value.Trim());
            }
            catch (Exception)
            {
                throw new InternalException(202, "Error parsing long value [" + this.value + "]");
            }
        }
    }
}

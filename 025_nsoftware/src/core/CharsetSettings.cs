/*
 * Holds the charsets used to decode incoming bytes and encode outgoing strings, as a decode name
 * and an encode name. Both names can be set together through one "decode/encode" string, or from a
 * preset mode where mode 0 leaves both empty and mode 1 encodes as ISO-2022-JP. DecodeText and
 * EncodeText read the two names on every call, so a later SetMode or SetCharset changes how the
 * next text is converted.
 */
namespace nsoftware.core
{
    using System;
    using System.Text;
    using nsoftware.core.j2cs;

    internal class CharsetSettings : Utils
    {
        private static iph80n supportedCharsets;
        /// <summary>
        /// Charset names for the current mode, passed to iph80n.a; SetMode replaces this whole list
        /// on each call.
        /// </summary>
        private iph80n charsets = new iph80n();
        private int mode;
        private string decodeCharset;
        private string encodeCharset;

        static CharsetSettings()
        {
            supportedCharsets = new iph80n();
            supportedCharsets.a((object) Utils.DefaultCharset);
            supportedCharsets.a((object) Utils.UsAscii);
        }

        public CharsetSettings(bool detect)
        {
            if (!detect)
            {
                return;
            }
            // Code page 932 is the Japanese Windows code page, so such systems start in mode 1.
            if (Encoding.Default.CodePage == 932)
            {
                this.SetMode(1);
            }
            else
            {
                this.SetMode(0);
            }
        }

        internal void SetMode(int value)
        {
            // Any value other than 0 or 1 falls back to mode 0, so SetMode(5) behaves like
            // SetMode(0).
            mode = value >= 0 && value < 2 ? value : 0;
            charsets = new iph80n();
            switch (mode)
            {
                case 0:
                    encodeCharset = decodeCharset = null;
                    charsets.a((object) Utils.DefaultCharset);
                    charsets.a((object) Utils.UsAscii);
                    break;
                case 1:
                    encodeCharset = Utils.Iso2022Jp;
                    // AutoCharset is an empty string, so DecodeText still uses Encoding.Default in
                    // this mode.
                    decodeCharset = Utils.AutoCharset;
                    charsets.a((object) Utils.DefaultCharset);
                    charsets.a((object) Utils.UsAscii);
                    charsets.a((object) Utils.Iso2022Jp);
                    break;
            }
        }

        internal int GetMode()
        {
            return mode;
        }

        internal String GetCharset()
        {
            // Example: after SetCharset("UTF8/SJIS") this returns "UTF8/SJIS". In mode 1 the
            // decode part is empty, so it returns just "ISO-2022-JP". When both parts match, only
            // one name is returned.
            String result = decodeCharset == null ? Utils.EmptyString : decodeCharset;
            if (encodeCharset != null && encodeCharset.Length > 0 && !result.Equals(encodeCharset))
            {
                if (result.Length > 0) result += "/";
                result += encodeCharset;
            }
            return result;
        }

        internal void SetCharset(string value)
        {
            if (value == null)
            {
                value = Utils.EmptyString;
            }
            // Without a slash the same name is used both ways, so "UTF8" sets both. Null becomes
            // empty, which sends both directions to the default conversions.
            int slash = value.IndexOf("/");
            decodeCharset = slash == -1 ? value : Utils.Substring(value, 0, slash);
            encodeCharset = slash == -1 ? value : Utils.Substring(value, slash + 1);
        }

        internal string DecodeText(byte[] data)
        {
            return decodeCharset != null && decodeCharset.Length > 0 ? Utils.GetString(data, decodeCharset) : Utils.GetDefaultString(data);
        }

        internal byte[] EncodeText(string text)
        {
            return encodeCharset != null && encodeCharset.Length > 0 ? Utils.GetBytes(text, encodeCharset) : Utils.GetDefaultBytes(text);
        }
    }
}

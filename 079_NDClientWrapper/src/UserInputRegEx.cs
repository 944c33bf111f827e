/*
 * Holds lists of username and password prompt patterns that are persisted as XML. For each list it
 * builds one regular expression that matches any entry at the end of the text. The expressions are
 * built only by LoadFromXml, through Init. An instance made by the constructor or by
 * GetTempUserInputRegEx returns null from both properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace NDClientWrapper
{
    [Serializable]
    public class UserInputRegEx
    {
        /// <summary>
        /// These are public fields so that XmlSerializer reads and writes them. Entries go into the
        /// regex unescaped, so each one acts as a regex fragment.
        /// </summary>
        public List<string> _usernamePromptList;
        public List<string> _passwordPromptList;

        [NonSerialized]
        private string _userNameRegsEx;
        [NonSerialized]
        private string _passwordRegsEx;

        public string PasswordRegsEx { get { return _passwordRegsEx; } }
        public string UserNameRegsEx { get { return _userNameRegsEx; } }

        private void Init()
        {
            _userNameRegsEx = ListToLoginRegex(_usernamePromptList);
            _passwordRegsEx = ListToLoginRegex(_passwordPromptList);
        }

        /// <summary>
        /// Returns null for a null or empty list. For example, ["login:", "User:"] becomes
        /// ((login:)|(User:))\s*$, which matches either prompt followed only by optional whitespace
        /// at the end of the input.
        /// </summary>
        private string ListToLoginRegex(List<string> promptList)
        {
            string ret = null;
            if(promptList != null && promptList.Count > 0)
            {
                ret = String.Join(")|(", promptList);
                ret = String.Format(@"(({0}))\s*$", ret);
            }
            
            return ret;
        }

        public static UserInputRegEx GetTempUserInputRegEx()
        {
            return new UserInputRegEx
            {
                _usernamePromptList = new List<string> { "username1", "username2", "username3" },
                _passwordPromptList = new List<string> { "password1", "password2" },
            };
        }

        /// <summary>
        /// Returns null when the file is missing or deserialization throws. Otherwise it builds
        /// both regexes before returning.
        /// </summary>
        public static UserInputRegEx LoadFromXml(string filePath)
        {
            if (!File.Exists(filePath))
                return null;

            UserInputRegEx result = null;
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // SaveToXml uses the same default namespace string, so files it writes load back
                // here.
                var ser = new XmlSerializer(typeof(UserInputRegEx), "Solbetia");
                try
                {
                    result = ser.Deserialize(stream) as UserInputRegEx;
                    stream.Close();

                    if (result != null)
                        result.Init();
                }
                catch 
                {
                    result = null;
                }
            }

            return result;
        }

        /// <summary>
        /// StreamWriter creates or overwrites the file. Any exception during writing or
        /// serialization gives false.
        /// </summary>
        public bool SaveToXml(string filePath)
        {
            XmlSerializer ser = new XmlSerializer(typeof(UserInputRegEx), "Solbetia");
            try
            {
                using (TextWriter writer = new StreamWriter(filePath))
                {
                    ser.Serialize(writer, this);
                    writer.Close();
                }
            }
            catch 
            {
                return false;
            }

            return true;
        }
    }
}

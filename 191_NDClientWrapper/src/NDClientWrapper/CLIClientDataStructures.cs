/*
 * Holds the plain data passed between the CLI client wrappers and their callers, and builds
 * regular expressions for login prompts. Command results travel as ResultData entries, grouped in
 * MultiCommandCallbackData with the commands, an error and server version details, and are handed
 * over through the callback delegates declared here. UserInputRegEx is filled from XML by
 * XmlSerializer, which sets only the two public prompt lists; LoadFromXml then calls Init to turn
 * each list into one pattern exposed by the read-only regex properties.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using System.Web;
using System.Diagnostics;

namespace NDClientWrapper
{
    [DebuggerDisplay("Result: {Result.Substring(0, System.Math.Min(Result.Length, 30))}...   Error: {Error}")]
    public class ResultData
    {
        public string Result { get; set; }
        public string Error { get; set; }
    }
    public class MultiCommandCallbackData
    {
        public ResultData[] Result { get; set; }
        public string[] Commands { get; set; }
        public string Error { get; set; }
        public CLIServerVersionInfo ServerVersionInfo { get; set; }
        public bool IsCommandsOveriden { get; set; }
        public bool StuckAfterTimer { get; set; }
    }
    /// <summary>
    /// Callers match a callback to its request through reqId, the id the wrappers store when
    /// Connect is called.
    /// </summary>
    public delegate void CommandResultCallback(string result, string errCode, int reqId);
    public delegate void MultiCommandCallback(MultiCommandCallbackData result, int reqId);

    public delegate void ProgressCallback(int reqId, string msg);

    public class CLIServerVersionInfo
    {
        public string ProtocolType { get; set; }
        public string Version { get; set; }
        public string IntialBuffer { get; set; }
    }

    [Serializable]
    public class UserInputRegEx
    {
        [NonSerialized]
        private string _userNameRegsEx;
        [NonSerialized]
        private string _passwordRegsEx;

        /// <summary>
        /// These are public fields because XmlSerializer writes only public members. The private,
        /// get-only regex strings never reach the XML, so Init must rebuild them after loading.
        /// </summary>
        public List<string> _usernamePromptList;
        public List<string> _passwordPromptList;

        public string PasswordRegsEx { get { return _passwordRegsEx; } }

        public string UserNameRegsEx { get { return _userNameRegsEx;  } }

        #region Private Methods

        /// <summary>
        /// Init must run after the prompt lists are set. LoadFromXml calls it, but
        /// GetTempUserInputRegEx does not, so that object's regex properties stay null.
        /// </summary>
        private void Init()
        {
            _userNameRegsEx = ListToLoginRegex(_usernamePromptList);
            _passwordRegsEx = ListToLoginRegex(_passwordPromptList);
        }

        /// <summary>
        /// Joins the prompts into one alternation anchored at the end of the text, allowing
        /// trailing whitespace. For username1, username2 and username3 the result is
        /// ((username1)|(username2)|(username3))\s*$. Each entry goes in as written, as a regex
        /// fragment, without escaping. A null or empty list gives null.
        /// </summary>
        private string ListToLoginRegex(List<string> promptList)
        {
            string regEx = null;
            if (promptList != null && promptList.Count > 0)
            {
                regEx = String.Join(")|(", promptList);
                regEx = string.Format(@"(({0}))\s*$", regEx);
            }

            return regEx;
        }

        #endregion

        public static UserInputRegEx GetTempUserInputRegEx()
        {
            UserInputRegEx retVal = new UserInputRegEx();
            retVal._usernamePromptList = new List<string>() { "username1", "username2", "username3" };
            retVal._passwordPromptList = new List<string>() {"password1", "password2" };
            return retVal;
        }

        /// <summary>
        /// Returns null when the file is missing, when deserialization throws, or when the result
        /// is not a UserInputRegEx. A file that exists but cannot be opened still throws, because
        /// the open sits outside the try.
        /// </summary>
        public static UserInputRegEx LoadFromXml(string filePath)
        {
            if (!File.Exists(filePath))
                return null;

            UserInputRegEx promptList = null;
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var serializer = new XmlSerializer(typeof(UserInputRegEx), "Solbetia");
                try
                {
                    promptList = serializer.Deserialize(stream) as UserInputRegEx;
                    stream.Close();

                    if (promptList != null)
                    {
                        promptList.Init();
                    }
                    return promptList;
                }
                catch (System.Exception)
                {
                    promptList = null;
                }
            }
            return promptList;

        }
        /// <summary>
        /// Writes the prompt lists to filePath and replaces any existing file. Any failure,
        /// including opening the file, returns false instead of throwing.
        /// </summary>
        public bool SaveToXml(string filePath)
        {
            XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(UserInputRegEx), "Solbetia");
            try
            {
                using (TextWriter textWriter = new StreamWriter(filePath))
                {
                    ser.Serialize(textWriter, this);
                    textWriter.Close();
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

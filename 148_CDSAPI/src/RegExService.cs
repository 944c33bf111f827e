/*
 * Rewrites text line by line with regex rules loaded from a file. InitRegEx2ReplaceList parses the
 * file into four rule lists, choosing the list by Resource keywords found in each pattern.
 * ReplaceAllMatches picks a list for each input line by the same keyword test, and
 * ReplaceAllMatchesInt applies the first rule that changes the line. A rule containing the
 * s_LineWildcard marker can also drop the following lines up to a closing line. One shared
 * instance from GetRegExService holds the lists, and until rules are loaded, lines pass through
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace CDSAPI
{
    /// <summary>
    /// Immutable pattern and replacement pair; the debugger shows it as key -&gt; value.
    /// </summary>
    [DebuggerDisplay("{m_Key} -> {m_Value}")]
    class RegEx2Replace
    {
        string m_Key;
        string m_Value;
        public RegEx2Replace(string key, string val)
        {
            m_Key = key;
            m_Value = val;
        }

        public string Key
        {
            get
            {
                return m_Key;
            }
        }
        public string Value
        {
            get
            {
                return m_Value;
            }
        }
    }
    public class RegExService
    {
        List<RegEx2Replace> m_RegExSetList;
        List<RegEx2Replace> m_RegExUserPassEnableList;
        List<RegEx2Replace> m_RegExCommunityList;
        List<RegEx2Replace> m_RegExAllList;

        /// <summary>
        /// Returns the shared instance, creating it on the first call.
        /// </summary>
        public static RegExService GetRegExService()
        {
            if (s_RegExService == null)
            {
                s_RegExService = new RegExService();
            }
            return s_RegExService;
        }
        private RegExService()
        {
            m_RegExSetList = null;
            m_RegExAllList = null;
            m_RegExCommunityList = null;
            m_RegExUserPassEnableList = null;
        }


        /// <summary>
        /// Each non-empty line is split on commas and needs at least three fields; end of file
        /// inside an entry throws. Only the first two fields, trimmed, are kept as pattern and
        /// replacement, so neither can contain a comma.
        /// </summary>
        public void InitRegEx2ReplaceList(string FileName)
        {
            // Earlier rules are discarded, so each call replaces the whole rule set.
            if (m_RegExUserPassEnableList != null || m_RegExCommunityList != null || m_RegExAllList != null || m_RegExSetList != null)
            {
                m_RegExAllList = null;
                m_RegExSetList = null;
                m_RegExCommunityList = null;
                m_RegExUserPassEnableList = null;
            }

            m_RegExUserPassEnableList = new List<RegEx2Replace>();
            m_RegExCommunityList = new List<RegEx2Replace>();
            m_RegExSetList = new List<RegEx2Replace>();
            m_RegExAllList = new List<RegEx2Replace>();

            StreamReader sr;
            using (sr = new StreamReader(FileName))
            {
                string strLine = string.Empty;
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (strLine.Equals(string.Empty))
                        continue;

                    string[] keyVal;
                    // Shorter lines are joined with the next line by "\n" until they have three
                    // fields. For example, "a,b" followed by ",c" becomes "a,b\n,c", giving
                    // pattern a and replacement b once the line feed is trimmed.
                    while (true)
                    {
                        keyVal = strLine.Split(',');
                        if (keyVal.Length > 2)
                        {
                            break;
                        }
                        string nextLine = sr.ReadLine();
                        if (nextLine == null)
                            throw new EndOfStreamException("End of file inside a rules entry.");
                        strLine = strLine + "\n" + nextLine;
                    }

                    keyVal[0] = keyVal[0].Trim();
                    keyVal[1] = keyVal[1].Trim();
                    RegEx2Replace rx2rp = new RegEx2Replace(keyVal[0], keyVal[1]);
                    // The lowercased pattern is tested against the keywords in order, so a pattern
                    // holding both the set keyword and a username keyword goes only to the set
                    // list.
                    if(keyVal[0].ToLower().Contains(string.Format(Resource.IDS_REGEX_SET)))
                    {
                        m_RegExSetList.Add(rx2rp);
                    }
                    else if (keyVal[0].ToLower().Contains(string.Format(Resource.IDS_REGEX_USERNAME)) || keyVal[0].ToLower().Contains(string.Format(Resource.IDS_REGEX_PASSWORD)) 
                                || keyVal[0].ToLower().Contains(string.Format(Resource.IDS_REGEX_ENABLE)) || keyVal[0].ToLower().Contains(string.Format(Resource.IDS_REGEX_PPP)))
                    {
                        m_RegExUserPassEnableList.Add(rx2rp);
                    }
                    else if (keyVal[0].ToLower().Contains(string.Format(Resource.IDS_REGEX_COMMUNITY)))
                    {
                        m_RegExCommunityList.Add(rx2rp);
                    }
                    else
                    {
                        m_RegExAllList.Add(rx2rp);
                    }

                }
            }
            sr.Close();

        }

        /// <summary>
        /// Splits on "\n" and strips one trailing "\r" per line. Lines that are empty or just "!"
        /// are left unchanged and the rest rewritten, then all are joined with "\n", so CRLF input
        /// comes back with LF endings.
        /// </summary>
        public void ReplaceAllMatches(string inStr, ref string outStr)
        {
            string [] strs = inStr.Split('\n');
            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i].EndsWith("\r"))
                    strs[i] = strs[i].Substring(0, strs[i].Length - 1);
            }

            for (int i = 0; i < strs.Length; i++)
            {
                if (strs[i].Equals("!"))
                {
                    continue;
                }
                if (strs[i].Equals(string.Empty))
                    continue;

                string newStr;
                {
                    if (strs[i].ToLower().Contains(string.Format(Resource.IDS_REGEX_SET)))
                    {
                        // strs is passed by ref because a multi-line rule may shrink the array;
                        // the loop bound reads the new length.
                        newStr = ReplaceAllMatchesInt(m_RegExSetList, i, ref strs);
                    }
                    else if (strs[i].ToLower().Contains(string.Format(Resource.IDS_REGEX_USERNAME)) || strs[i].ToLower().Contains(string.Format(Resource.IDS_REGEX_PASSWORD))
                                    || strs[i].ToLower().Contains(string.Format(Resource.IDS_REGEX_ENABLE)) || strs[i].ToLower().Contains(string.Format(Resource.IDS_REGEX_PPP)))
                    {
                        newStr = ReplaceAllMatchesInt(m_RegExUserPassEnableList, i, ref strs);
                    }
                    else if (strs[i].ToLower().Contains(string.Format(Resource.IDS_REGEX_COMMUNITY)))
                    {
                        newStr = ReplaceAllMatchesInt(m_RegExCommunityList, i, ref strs);
                    }
                    else
                    {
                        newStr = ReplaceAllMatchesInt(m_RegExAllList, i, ref strs);
                    }
                    // Must follow the call: after a multi-line rule, the slot at i in the new
                    // array is left empty for this assignment to fill.
                    strs[i] = newStr;
                }
            }

            // Lines are joined with "\n" between them and none after the last.
            outStr = string.Empty;
            bool canAddEnter = false;
            foreach (string str in strs)
            {
                if (canAddEnter)
                    outStr += "\n";

                outStr += str;

                canAddEnter = true;
            }

        }

        /// <summary>
        /// Applies the rules in list order to line Position and returns the first changed result; a
        /// null list returns the line unchanged. A rule whose pattern throws is logged to Trace and
        /// skipped.
        /// </summary>
        private static string ReplaceAllMatchesInt(Object KeyValList, int Position, ref string[] ToReplace)
        {
            string strToRet = ToReplace[Position];
            if (!(KeyValList is List<RegEx2Replace>)) 
                return strToRet;

            List<RegEx2Replace> keyVal = (List<RegEx2Replace>)KeyValList;

            RegexOptions myRegexOptions = RegexOptions.None;
            myRegexOptions |= RegexOptions.IgnoreCase;
            
            foreach( RegEx2Replace pair in keyVal )
            {
                try
                {
                    string key = pair.Key;
                    // Multi-line rule: the text before the marker is applied to this line. If that
                    // changes it, the text after the marker is used as an end pattern from this
                    // line on, and the first line it erases completely ends the block.
                    int lineWildIndex = key.IndexOf(s_LineWildcard);
                    if (lineWildIndex > -1)
                    {
                        string firstPart = Regex.Replace(strToRet, key.Substring(0, lineWildIndex), pair.Value, myRegexOptions);
                        if (firstPart.Equals(strToRet))
                            continue;

                        string endPattern = key.Substring(lineWildIndex + s_LineWildcard.Length);


                        int endPosition;
                        for (endPosition = Position; endPosition < ToReplace.Length; endPosition++)
                        {
                            if (Regex.Replace(ToReplace[endPosition], endPattern, string.Empty,  myRegexOptions) == string.Empty)
                                break;
                        }

                        // No closing line was found, so the rule is skipped and the line kept.
                        if (endPosition >= ToReplace.Length)
                            continue;

                        strToRet = firstPart;
                        string[] newStrs = new string[ToReplace.Length + Position - endPosition];

                        for (int j = 0; j < Position; j++)
                            newStrs[j] = ToReplace[j];

                        for (int j = endPosition + 1; j < ToReplace.Length; j++)
                            newStrs[j + Position - endPosition] = ToReplace[j];

                        ToReplace = newStrs;

                        break;
                    }


                    string val = pair.Value;
                    // Ordinary rule: a case-insensitive replace, where the first rule that changes
                    // the line wins.
                    string newStr = Regex.Replace(strToRet, key, val, myRegexOptions);
                    if (!newStr.Equals(strToRet))
                    {
                        strToRet = newStr;
                        break;
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.InnerException);
                }
            }
            return strToRet;
        }

        /// <summary>
        /// Marker that splits a rule pattern into a start pattern and an end pattern; IndexOf looks
        /// for this exact text.
        /// </summary>
        static string s_LineWildcard = "&lt;REGEXSP&gt;";
        static RegExService s_RegExService = null;

    }
}

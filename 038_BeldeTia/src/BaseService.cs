/*
 * Collects error text into a ConfigSetResponseParam's ErrorMsg, either from plain strings or from
 * the configuration messages of an acknowledge response. FillReturnValue asks GetErrorList for the
 * messages, preferring those on the first configuration line and otherwise those on the
 * configuration header, and appends each description. If reading the response throws, it uses the
 * message parsed from the raw response text instead.
 */
using BeldeTia.OAGI1;
using System;

namespace BeldeTia
{
    public class BaseService
    {

        /// <summary>
        /// Handling error case 
        /// </summary>
        /// <param name="errors"></param>
        /// <param name="ret"></param>
        protected void FillErrorsForResponse(string[] errors, ConfigSetResponseParam ret)
        {
            // Handling error case 
            if (errors != null)
            {
                // A null array leaves ErrorMsg unchanged; otherwise each error is appended after a
                // newline and earlier text is kept, so {"A","B"} on an empty ErrorMsg gives
                // "A\nB".
                foreach (string oneError in errors)
                {
                    if (string.IsNullOrEmpty(ret.ErrorMsg))
                    {
                        ret.ErrorMsg = oneError;
                    }
                    else
                    {
                        ret.ErrorMsg = $"{ret.ErrorMsg}\n{oneError}";
                    }
                }
            }
        }

        protected ConfigurationMessagesType[] GetErrorList(AcknowledgeConfigurationType r1)
        {
            ConfigurationMessagesType[] errors = null;

            // Only the first configuration and its first line are read. On this path only
            // ConfigurationLine itself is null-checked, so a missing UserArea or extension throws
            // and ends up in the caller's catch.
            if (r1.DataArea.Configuration[0].ConfigurationLine != null && r1.DataArea.Configuration[0].ConfigurationLine[0].UserArea.CiscoExtensions.CiscoLine.ConfigurationMessages != null)
            {
                errors = r1.DataArea.Configuration[0].ConfigurationLine[0].UserArea.CiscoExtensions.CiscoLine.ConfigurationMessages;
            }
            else if (r1.DataArea.Configuration[0].ConfigurationHeader != null)
            {
                // The header path checks every level for null and leaves the result null when any
                // level is missing.
                if (r1.DataArea.Configuration[0].ConfigurationHeader.UserArea != null)
                {
                    if (r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions != null)
                    {
                        if (r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader != null)
                        {
                            if (r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationMessages != null)
                                errors = r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationMessages;
                        }
                    }
                }
            }
            return errors;
        }
        protected void FillReturnValue(ConfigSetResponseParam ret, AcknowledgeConfigurationType r1, string retBuff)
        {
            try
            {
                ConfigurationMessagesType[] errors = GetErrorList(r1);
                if (errors != null)
                {
                    foreach (ConfigurationMessagesType one in errors)
                    {
                        if (String.IsNullOrEmpty(ret.ErrorMsg))
                        {
                            ret.ErrorMsg = one.Description.Value;
                        }
                        else
                        {
                            // Descriptions are joined with CRLF here, whereas
                            // FillErrorsForResponse joins them with a bare newline.
                            ret.ErrorMsg = $"{ret.ErrorMsg}\r\n{one.Description.Value}";
                        }
                    }
                }
            }
            catch
            {
                // Any exception while reading the acknowledge, such as a null DataArea or
                // Description, replaces all ErrorMsg text gathered so far with the message parsed
                // from retBuff.
                ret.ErrorMsg = OAGIRequestHelper.XMLParseErrorMsg(retBuff);
            }
        }
    }
}

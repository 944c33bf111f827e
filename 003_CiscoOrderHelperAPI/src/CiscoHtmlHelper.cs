/*
 * Fetches a page behind a login form, or a session ID, over HTTP using HttpWebRequest with one
 * CookieContainer per call. GetOrderHtml wraps GetOrderInternal, which sends a GET, gathers the
 * hidden form fields from the reply, and POSTs them with percent-encoded USER and PASSWORD to the
 * URI where that reply ended, returning the second page's text. GetSessionID wraps
 * GetSessionIDInternal, which reads its settings from XML attributes, takes the ID after the last
 * '=' in the first response's URI, and then requests a URL built from that ID. Every request
 * carries a Basic Authorization header from SetEncodedPWD, and both wrappers turn a
 * SystemException into a false result plus its message.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Net;
using System.IO;

namespace CiscoOrderHelperAPI
{
    class CiscoHtmlHelper
    {
        /// <summary>
        /// Placeholder tokens used between the two encoding passes; none of them contains '%', '+',
        /// '=' or '#', so later character replacements cannot alter a token once it is in the
        /// string.
        /// </summary>
        private const string CHAR_PLUS = "ELTERIX_CH_PLUS";
        private const string CHAR_EQUAL = "ELTERIX_CH_EQUAL";
        private const string CHAR_PERCENT = "ELTERIX_CH_PERCENT";
        private const string CHAR_POUND = "ELTERIX_CH_POUND";

        /// <summary>
        /// Final text written in place of each placeholder by ReplacePlaceHoldersWithCodeValue, so
        /// each special character ends up as its percent-encoded form.
        /// </summary>
        private const string CHAR_PLUS_HEX = "%2B";
        private const string CHAR_EQUAL_HEX = @"\%3D";
        private const string CHAR_PERCENT_HEX = "%25";
        private const string CHAR_POUND_HEX = "%23";
        
        /// <summary>
        /// '%' and '+' are escaped first; '%' must go first, otherwise the "%2B" written for a '+'
        /// would later become "%252B". Both pass through placeholders so no replacement can touch
        /// text produced by another. '&', '=', '#' and space are escaped afterwards.
        /// </summary>
        private static void PreEncodeParam(ref string param)
        {
            //encode the %
            ReplaceSpecialCharWithPlaceHolder(ref param, "%");
            // Trace for "a+b%c": '%' becomes its token, then '+' becomes its token, and the next
            // step yields "a%2Bb%25c"; a space in "p w" later becomes "p%20w".
            ReplaceSpecialCharWithPlaceHolder(ref param, "+");

            ReplacePlaceHoldersWithCodeValue(ref param);
            param = param.Replace("&", "%26").Replace("=", "%3D").Replace("#", "%23").Replace(" ", "%20");
        }

        /// <summary>
        /// Replaces every occurrence of one of the four handled characters with its token and
        /// returns true; any other string leaves str unchanged and returns false. PreEncodeParam
        /// passes only "%" and "+" and ignores the result.
        /// </summary>
        private static bool ReplaceSpecialCharWithPlaceHolder(ref string str, string strSpecialChar)
        {
            bool ret = true;

            if (strSpecialChar == "+")
            {
                str = str.Replace(strSpecialChar, CHAR_PLUS);   
            }
            else if (strSpecialChar == "=")
            {
                str = str.Replace(strSpecialChar, CHAR_EQUAL);
            }
            else if (strSpecialChar == "%")
            {
                str = str.Replace(strSpecialChar, CHAR_PERCENT);
            }
            else if (strSpecialChar == "#")
            {
                str = str.Replace(strSpecialChar, CHAR_POUND);
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// UTF-8 bytes of the input are Base64-encoded, e.g. "ab" gives bytes 0x61 0x62 and then
        /// "YWI="; any exception, such as the one GetBytes throws for null, yields "".
        /// </summary>
        public static string EncodeTo64(string toEncode)
        {
            try
            {
                byte[] toEncodeAsBytes
                    = System.Text.Encoding.UTF8.GetBytes(toEncode);
                string returnValue
                      = System.Convert.ToBase64String(toEncodeAsBytes);
                return returnValue;
            }
            catch
            {
                return "";
            }
        }

        /**
        * Add encoded username and pwd header to support applications that force a login alert
        *
        */
        private static void SetEncodedPWD(HttpWebRequest httpRequest, string ccoID, string pwd)
        {
            // Sends credentials up front as "Basic " plus the Base64 of "id:pwd", so the server
            // does not have to issue a challenge first.
            httpRequest.Headers["Authorization"] = "Basic " + EncodeTo64(ccoID + ":" + pwd);
        }

        /// <summary>
        /// Plus and percent tokens become "%2B" and "%25"; because the tokens contain no '%', their
        /// order here does not matter.
        /// </summary>
        private static void ReplacePlaceHoldersWithCodeValue(ref string str)
        {
            str = str.Replace(CHAR_PLUS, CHAR_PLUS_HEX);
            str = str.Replace(CHAR_EQUAL, CHAR_EQUAL_HEX);
            str = str.Replace(CHAR_PERCENT, CHAR_PERCENT_HEX);
            str = str.Replace(CHAR_POUND, CHAR_POUND_HEX);
        }

        /// <summary>
        /// Returns true only when no SystemException escaped and the page text is non-empty; a null
        /// from GetOrderInternal gives false with exception still "", and ret stays null.
        /// </summary>
        public static bool GetOrderHtml(
                                string userName
                                , string password
                                , string proxyName
                                , string proxyPWD
                                , string proxyAddress
                                , string proxyPort
                                , string orderURL
                                , out string ret
                                , out string exception)
        {
            try
            {
                exception = "";
                ret = GetOrderInternal(userName, password, proxyName, proxyPWD, proxyAddress, proxyPort, orderURL);
            }
            catch (SystemException ex)
            {
                exception = ex.Message;
                ret = "";
                return false;
            }

            return (ret != null && ret != "");
        }

        /// <summary>
        /// Two-step fetch: a GET whose reply supplies hidden form fields and a final URI, then a
        /// POST of the login and those fields to that URI. Returns null if either request reports
        /// no response, and lets exceptions propagate to the caller.
        /// </summary>
        public static string GetOrderInternal(
                                string userName
                                , string password
                                , string proxyName
                                , string proxyPWD
                                , string proxyAddress
                                , string proxyPort
                                , string orderURL)
        {
            //orderURL is the order url, we should return the order html
            CookieContainer cookies = new CookieContainer();
            cookies.Add(new Cookie("dummyName", "dummyValue", "/", "dummmyDomain"));

            HttpWebRequest httpRequest;    //1st request
            // An empty orderURL falls back to a fixed entry address; a null orderURL throws here,
            // before any request is sent.
            if (orderURL.Length > 0)
            {
                httpRequest = (HttpWebRequest)WebRequest.Create(orderURL);
            }
            else
            {
                httpRequest
                    = (HttpWebRequest)WebRequest.Create("https://apps.cisco.com/qtc/order/IPCEntranceServlet?ipc_store=CISCO_NETWORKING_PRODUCTS_NEW_OT");
            }
            // The same container is later assigned to the POST, so cookies set by the first
            // response are sent with the second request.
            httpRequest.CookieContainer = cookies;
            SetEncodedPWD(httpRequest, userName, password);

            HttpWebResponse httpResponse;     // 1st response
            string user = userName;
            // The login values are encoded before being placed in the form body, so '&', '=' or
            // '+' inside them cannot split or change a field.
            PreEncodeParam(ref user);
            string postdata = "USER=" + user;
            string pwd = password;
            PreEncodeParam(ref pwd);
            postdata += "&PASSWORD=" + pwd;
            string newRequestUrl;

            using (httpResponse = (HttpWebResponse)httpRequest.GetResponse())
            {
                if (httpRequest.HaveResponse == false)
                {
                    return (null);
                }

                using (Stream stream = httpResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Each matching line is split on commas, quotes, spaces and tabs, so
                        // `name="tok" value="a+b"` yields the tokens "name=", "tok", "value=",
                        // "a+b"; the token after "value=" is encoded and appended as "&tok=a%2Bb".
                        if (line.IndexOf("<input type=\"hidden\" name=") > 0)
                        {
                            long Length;
                            string[] strings = line.Split(new char[] { ',', '"', ' ', '\t' });
                            Length = strings.Length;
                            string name = "";
                            string value = "";
                            for (int i = 0; i < Length; i++)
                            {
                                if (strings[i] == "name=")
                                {
                                    name = strings[i + 1];
                                }
                                if (strings[i] == "value=")
                                {
                                    value = strings[i + 1];
                                    PreEncodeParam(ref value);
                                    postdata += "&" + name + "=" + value;
                                    // Name and value are cleared after each pair, so a line
                                    // holding several inputs appends one field per "value=" token.
                                    name = "";
                                    value = "";
                                }
                            }
                        }
                    }
                    stream.Close();
                    reader.Close();
                }
                // ResponseUri is the address the response finally came from, which may differ from
                // the requested URL when redirects were followed; the POST goes there.
                newRequestUrl = httpResponse.ResponseUri.AbsoluteUri;   // The second request url
                httpResponse.Close();
            }

            // ASCII is enough because encoding leaves the body mostly ASCII, but any non-ASCII
            // character in a login or field value is sent as '?'.
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] bytes = encoding.GetBytes(postdata);

            HttpWebRequest httpRequest1;   //2nd request
            httpRequest1 = (HttpWebRequest)WebRequest.Create(newRequestUrl);
            httpRequest1.Method = "POST";
            httpRequest1.ContentType = "application/x-www-form-urlencoded";
            httpRequest1.ContentLength = bytes.Length;
            httpRequest1.CookieContainer = cookies;
            SetEncodedPWD(httpRequest1, userName, password);

            // The body must be written and the stream closed before GetResponse, since
            // ContentLength was fixed to the byte count above.
            using (Stream stream = httpRequest1.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
            }

            StringBuilder sb = new StringBuilder();
            HttpWebResponse httpResponse1;     // 2nd response

            using (httpResponse1 = (HttpWebResponse)httpRequest1.GetResponse())
            {
                if (httpRequest1.HaveResponse == false)
                {
                    return (null);
                }

                using (Stream stream = httpResponse1.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                {
                    Console.WriteLine("\nThe contents of Html Page are :  \n");

                    string line;
                    // ReadLine strips line endings, so the returned HTML is the lines joined with
                    // no newlines between them.
                    while ((line = reader.ReadLine()) != null)
                    {
                        sb.Append(line);
                    }
                    stream.Close();
                    reader.Close();
                }
                httpResponse1.Close();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same contract as GetOrderHtml: true only for a non-empty ID with no SystemException;
        /// XML, parse and network errors arrive through exception.
        /// </summary>
        public static bool GetSessionID(
                        string orderURL
                        , out string ret
                        , out string exception)
        {
            try
            {
                exception = "";
                ret = GetSessionIDInternal(orderURL);
            }
            catch (SystemException ex)
            {
                exception = ex.Message;
                ret = "";
                return false;
            }

            return (ret != null && ret != "");
        }

        /// <summary>
        /// urlXMLs is an XML string, not a URL. Any XML declaration or comment before the root is
        /// removed first so the lookups below read the root. mainURL, setSession1, setSession2,
        /// username and password are required; a missing one returns null.
        /// </summary>
        public static string GetSessionIDInternal(string urlXMLs)
        {
            XmlDocument urlXMLsDoc = new XmlDocument();
            urlXMLsDoc.LoadXml(urlXMLs);
            while (urlXMLsDoc.FirstChild != null && urlXMLsDoc.FirstChild.NodeType != XmlNodeType.Element)
            {
                urlXMLsDoc.RemoveChild(urlXMLsDoc.FirstChild);
            }

            if (urlXMLsDoc.FirstChild == null)
            {
                return null;
            }

            XmlAttribute xmlAttribute = urlXMLsDoc.FirstChild.Attributes["mainURL"];
            if (xmlAttribute == null)
            {
                return null;
            }
            string mainURL = xmlAttribute.Value;

            xmlAttribute = urlXMLsDoc.FirstChild.Attributes["setSession1"];
            if (xmlAttribute == null)
            {
                return null;
            }
            string setSession1 = xmlAttribute.Value;

            xmlAttribute = urlXMLsDoc.FirstChild.Attributes["setSession2"];
            if (xmlAttribute == null)
            {
                return null;
            }
            string setSession2 = xmlAttribute.Value;

            // Stays -1 when no timeOut attribute is present, leaving the request's default timeout
            // in place.
            int timeOut = -1;

            xmlAttribute = urlXMLsDoc.FirstChild.Attributes["username"];
            if (xmlAttribute == null)
            {
                return null;
            }
            string userName = xmlAttribute.Value;

            xmlAttribute = urlXMLsDoc.FirstChild.Attributes["password"];
            if (xmlAttribute == null)
            {
                return null;
            }
            string password = xmlAttribute.Value;

            xmlAttribute = urlXMLsDoc.FirstChild.Attributes["proxyName"];
            if (xmlAttribute != null)
            {
                string proxyName = xmlAttribute.Value;
            }

            xmlAttribute = urlXMLsDoc.FirstChild.Attributes["proxyPWD"];
            if (xmlAttribute != null)
            {
                string proxyPWD = xmlAttribute.Value;
            }

            xmlAttribute = urlXMLsDoc.FirstChild.Attributes["proxyAddress"];
            if (xmlAttribute != null)
            {
                string proxyAddress = xmlAttribute.Value;
            }

            xmlAttribute = urlXMLsDoc.FirstChild.Attributes["proxyPort"];
            if (xmlAttribute != null)
            {
                string proxyPort = xmlAttribute.Value;
            }

            xmlAttribute = urlXMLsDoc.FirstChild.Attributes["timeOut"];
            if (xmlAttribute != null)
            {
                // The attribute is in seconds: "30" becomes 30000 ms. A value of 0 or below is
                // skipped by the check further on, and non-numeric text throws FormatException.
                timeOut = int.Parse(xmlAttribute.Value) * 1000;
            }

            CookieContainer cookies = new CookieContainer();
            cookies.Add(new Cookie("dummyName", "dummyValue", "/", "dummmyDomain"));

            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(mainURL);
            httpRequest.CookieContainer = cookies;
            if (timeOut > 0)
            {
                httpRequest.Timeout = timeOut;
            }
            httpRequest.UserAgent = "Netedit";
            // Both a NetworkCredential and an explicit Basic header are supplied, so the server
            // can authenticate either from the first request or after a challenge.
            httpRequest.Credentials = new NetworkCredential(userName, password);
            SetEncodedPWD(httpRequest, userName, password);

            string rspURI;
            using (HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse())
            {
                if (httpRequest.HaveResponse == false)
                {
                    return (null);
                }
                // Only the final URI of the response is kept; its body is not read.
                rspURI = httpResponse.ResponseUri.AbsoluteUri;
            }
            // The ID is everything after the last '=', e.g. "page?sid=42" gives "42"; a URI with
            // no '=' makes index -1 and returns the whole URI, and one ending in '=' gives "" and
            // returns null below.
            int index = rspURI.LastIndexOf('=');
            string sessionID = rspURI.Substring(index + 1);
            if (sessionID == null)
            {
                return null;
            }

            if (sessionID == "")
            {
                return null;
            }

            // The ID is inserted twice: with setSession1 "A?x=" and setSession2 "&y=", ID "42"
            // produces "A?x=42&y=42".
            HttpWebRequest httpRequest1 = (HttpWebRequest)WebRequest.Create(setSession1 + sessionID + setSession2 + sessionID);
            httpRequest1.CookieContainer = cookies;
            SetEncodedPWD(httpRequest1, userName, password);
            httpRequest1.Credentials = new NetworkCredential(userName, password);

            using (HttpWebResponse httpResponse = (HttpWebResponse)httpRequest1.GetResponse())
            {
                if (httpRequest1.HaveResponse == false)
                {
                    return (null);
                }
            }

            // The ID is returned only after this second request got a response; its body is
            // discarded.
            return sessionID;
        }
    }
}

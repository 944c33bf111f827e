using System.Web;

namespace ZenraFen
{
    /// <summary>
    /// Helper class for web service calls.
    /// </summary>
    public class WebServices
    {
        /// <summary>
        /// Encode URL - change characters to there ASCII value
        /// </summary>
        /// <param name="url"> The Url we want to encode. the return value will be placed here</param>
        /// <returns> true if operation succeed else false</returns>
        public static bool EncodeUrl(ref string url)
        {
            // A null url returns false and stays null. Any other value, including empty, is
            // replaced by its encoded form; "a b&c" becomes "a+b%26c".
            if (url == null) return false;
            try
            {
                url = (HttpUtility.UrlEncode(url));
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}

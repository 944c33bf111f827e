/*
 * Measures text with TextRenderer, treating '|' as a line break. A reported width is that of the
 * widest '|'-separated segment, not of the whole string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace WelveZo
{
    public static class ElmetecCalcUtils
    {
        /// <summary>
        /// Returns null for null input, and returns a string without '|' unchanged.
        /// </summary>
        public static string GetLongestTextPart(string text, Font font)
        {
            if (text == null)
            {
                return null;
            }
            int MaxWidth = 0;
            string szLongestText = text;
            string szText = text;

            while (true)
            {
                // Segments are cut from the right, and each cut piece keeps its leading '|'.
                // Example: "ab|cdef" measures "|cdef" inside the loop, then measures the remainder
                // "ab" after it.
                int nIndex = szText.LastIndexOf('|');

                if (nIndex == -1)
                {
                    break;
                }

                string szChar = szText.Substring(nIndex, szText.Length - nIndex);
                szText = szText.Substring(0, nIndex);
                
                Size size = TextRenderer.MeasureText(szChar, font);
                // The >= comparison lets a segment measured later, which lies further left, win a
                // tie.
                if (size.Width >= MaxWidth)
                {
                    szLongestText = szChar;
                    MaxWidth = size.Width;
                }
            }
            //See if the first part of the string is the longest.
            Size firstSize = TextRenderer.MeasureText(szText, font);
            if (firstSize.Width >= MaxWidth)
            {
                szLongestText = szText;
                MaxWidth = firstSize.Width;
            }
            return szLongestText;
        }

        public static int CalculateTextWidth(string text, Font font)
        {
            if (text == null)
            {
                return 0;
            }

            string sText = GetLongestTextPart(text, font);
            Size size = TextRenderer.MeasureText(sText, font);

            return size.Width;
        }

        /// <summary>
        /// Returns the single-line height of the widest segment, not the combined height of all
        /// lines.
        /// </summary>
        public static int CalculateTextHeight(string text, Font font)
        {
            if (text == null)
            {
                return 0;
            }

            string sText = GetLongestTextPart(text, font);
            Size size = TextRenderer.MeasureText(sText, font);

            return size.Height;
        }
    }
}

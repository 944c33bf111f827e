/*
 * Static text helpers: a file-name sanitizer, a URL-style encoder that writes non-ASCII characters
 * as percent-escaped UTF-8 bytes, and a null-safe equality test. The static constructor fills the
 * hex digit table that ToPercentEscape reads.
 */
using System;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.util

{
	[SourceFile(null)]
	public class TSUtils : java.lang.Object
	{
		/// <summary>
		/// Hex digit for each value 0 to 15, indexed by nibble.
		/// </summary>
		private static string[] hexDigits;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ResetState()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string ToPercentEscape(int i)
		{
		    return new java.lang.StringBuilder().append("%").append((string)hexDigits[unchecked(i >> 4)]).append((string)hexDigits[unchecked(i & 15)]).toString();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSUtils()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string validateFileName(string fileName, string defaultName)
		{
		    java.lang.StringBuffer stringBuffer = new StringBuffer();
		    for (int i = 0; i < java.lang.String.instancehelper_length(fileName); i++)
		    {
		        int character = java.lang.String.instancehelper_charAt(fileName, i);
		        if (java.lang.Character.isLetterOrDigit((char)character) || (character == 32))
		        {
		            stringBuffer.append((char)character);
		        }
		    }

		    string item = java.lang.String.instancehelper_trim(stringBuffer.toString());
		    if (java.lang.String.instancehelper_length(item) == 0)
		    {
		        item = defaultName;
		    }

		    return item;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string encodeURL(string str, bool escapeReserved)
		{
		    StringBuffer stringBuffer = new java.lang.StringBuffer();
		    for (int i = 0; i < java.lang.String.instancehelper_length(str); i++)
		    {
		        int character = java.lang.String.instancehelper_charAt(str, i);
		        if (((character < 32) || ((escapeReserved) && ((java.lang.String.instancehelper_indexOf(" @#$%^\u0026+={};|,?\u003C\u003E\u0022", character)) > -1))))
		        {
		            stringBuffer.append(ToPercentEscape(character));
		        }
		        else
		        {
		            if (character == 32)
		            {
		                stringBuffer.append('+');
		            }
		            else
		            {
		                if (character <= 127)
		                {
		                    stringBuffer.append((char)character);
		                }
		                else
		                {
		                    if (character <= 2047)
		                    {
		                        // Two-byte form for 128 to 2047: é (233) gives 233>>6|192 = 195
		                        // and 233&63|128 = 169, written "%C3%A9".
		                        stringBuffer.append(ToPercentEscape(unchecked(character >> 6 | 192)));
		                        stringBuffer.append(ToPercentEscape(unchecked(character & 63 | 128)));
		                    }
		                    else
		                    {
		                        // Three-byte form for the rest: the euro sign (8364) gives 226,
		                        // 130 and 172, written "%E2%82%AC". A surrogate pair is encoded as
		                        // two separate three-byte sequences.
		                        stringBuffer.append(ToPercentEscape(unchecked(character >> 12 | 224)));
		                        stringBuffer.append(ToPercentEscape(unchecked(character >> 6 & 63 | 128)));
		                        stringBuffer.append(ToPercentEscape(unchecked(character & 63 | 128)));
		                    }
		                }
		            }
		        }
		    }

		    return stringBuffer.toString();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool equal(object object1, object object2)
		{
		    return (((object1 == null) && (object2 == null)) || ((object1 != null) && (object2 != null) && (java.lang.Object.instancehelper_equals(object1, object2))));
		}

		static TSUtils()
		{
		    hexDigits = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" };
		}
	}
}

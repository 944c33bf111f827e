/*
 * Computes an HMAC-SHA1 of one string keyed by another and returns the digest as Base64 text.
 */
using System;
using System.Runtime.CompilerServices;


namespace com.soldetro.licensing
{
	[global::IKVM.Attributes.SourceFile(null)]
	public sealed class TSLicenseMACGenerator : global::java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getMAC(string str1, string str2)
		{
			// Stays null if a caught exception occurs, so failures reach callers as a null return,
			// with the stack trace printed to standard error.
			string result = null;
			try
			{
				// str2 is the key and str1 the message, both encoded as UTF-8 bytes; the resulting
				// 20-byte SHA-1 digest is what gets Base64-encoded.
				global::javax.crypto.spec.SecretKeySpec secretKey = new global::javax.crypto.spec.SecretKeySpec(global::java.lang.String.instancehelper_getBytes(str2, "UTF-8"), "HmacSHA1");
				global::javax.crypto.Mac mac = global::javax.crypto.Mac.getInstance("HmacSHA1");
				mac.init(secretKey);
				mac.update(global::java.lang.String.instancehelper_getBytes(str1, "UTF-8"));
				byte[] barr = mac.doFinal();
				result = global::com.soldetro.util.Base64.encodeBytes(barr, false);
			}
			catch (global::java.security.NoSuchAlgorithmException ex)
			{
				global::java.lang.Throwable.instancehelper_printStackTrace(ex);
			}
			catch (global::java.security.InvalidKeyException ex)
			{
				global::java.lang.Throwable.instancehelper_printStackTrace(ex);
			}
			catch (global::java.io.UnsupportedEncodingException ex)
			{
				global::java.lang.Throwable.instancehelper_printStackTrace(ex);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSLicenseMACGenerator()
		{
		}
	}
}

/*
 * Integrity helpers for licenses: a license's expected signature is a MAC of its string form under
 * a fixed key, isCorrupted compares that with the signature stored in the license, and
 * decomposeInvalidationCode splits a "payload|mac" code at its last bar and returns the payload
 * only when its MAC matches.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.soldetro.util;

namespace com.soldetro.licensing
{
    [SourceFile(null)]
    public sealed class TSLicenseIntegrityCheck : java.lang.Object
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
	  public static string getSignature(TSLicense tsl)
      {
        // The signature depends on toString, so any change to what a license prints changes its
        // expected signature.
        return TSLicenseMACGenerator.getMAC(tsl.toString(), "LICENSE_MAC_KEY_PLACEHOLDER");
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public TSLicenseIntegrityCheck()
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public static bool isCorrupted(TSLicense tsl)
      {
		// A stored signature that differs in any character, or is null, marks the license as
		// corrupted.
		return !global::java.lang.String.instancehelper_equals(TSLicenseIntegrityCheck.getSignature(tsl), tsl.getSignature()) ? true : false;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public static string decomposeInvalidationCode(string str)
      {
        string str1 = (string) null;
        // A code without any bar gives null.
        if (global::java.lang.String.instancehelper_indexOf(str, "|") > -1)
        {
          string str2 = global::java.lang.String.instancehelper_substring(str, 0, global::java.lang.String.instancehelper_lastIndexOf(str, "|"));
          // Splitting at the last bar lets the payload contain bars, e.g. "a|b|X" gives payload
          // "a|b" and MAC "X".
          string str3 = global::java.lang.String.instancehelper_substring(str, global::java.lang.String.instancehelper_lastIndexOf(str, "|") + 1, global::java.lang.String.instancehelper_length(str));
          string mac = TSLicenseMACGenerator.getMAC(str2, "LICENSE_MAC_KEY_PLACEHOLDER");
          // A mismatch leaves the result null, so callers get either the verified payload or null.
          if (global::java.lang.String.instancehelper_equals(mac, str3))
            str1 = str2;
        }
        return str1;
      }
	}
}

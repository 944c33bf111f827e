/*
 * Static wrappers encode and decode strings and byte arrays through two shared codec objects,
 * created once in the static constructor. Strings go through a CompressedTextCodec and bytes
 * through a GzipCompressor. Every wrapper turns an IOException into a null return, so callers must
 * check for null rather than catch. main runs a round-trip self-test on a short string and four
 * bytes and prints a line on mismatch.
 */
using System;
using System.Runtime.CompilerServices;


namespace com.soldetro.licensing.util
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class TSCompress : global::java.lang.Object
	{
		private static global::com.soldetro.common.IByteTransform byteTransform;

		private static global::com.soldetro.common.IStringCodec stringCodec;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void InitializeStatics()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string uncompress(string str)
		{
			try
			{
				return stringCodec.DecodeString(str);
			}
			catch (global::java.io.IOException ex)
			{
				global::java.lang.Throwable.instancehelper_printStackTrace(ex);
				// Null signals failure; the stack trace goes to standard error.
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string compress(string str)
		{
			try
			{
				return stringCodec.EncodeString(str);
			}
			catch (global::java.io.IOException ex)
			{
				global::java.lang.Throwable.instancehelper_printStackTrace(ex);
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] compress(byte[] barr)
		{
			try
			{
				return byteTransform.EncodeBytes(barr);
			}
			catch (global::java.io.IOException ex)
			{
				// Unlike the other wrappers, this one also prints the exception message to
				// standard output before the stack trace.
				global::java.lang.System.@out.println(global::java.lang.Throwable.instancehelper_getMessage(ex));
				global::java.lang.Throwable.instancehelper_printStackTrace(ex);
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] uncompress(byte[] barr)
		{
			try
			{
				return byteTransform.DecodeBytes(barr);
			}
			catch (global::java.io.IOException)
			{
				// Byte decoding fails silently: no trace is printed, and null is the only signal.
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSCompress()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void main(string[] strarr)
		{
			string text = "OneTwoThreeFour";
			string textValue = compress(text);
			string text2 = uncompress(textValue);
			if (!global::java.lang.String.instancehelper_equals(text, text2))
			{
				global::java.lang.System.@out.println("Failed to uncompress result " + text2);
			}
			byte[] array = new byte[4] { 97, 98, 99, 100 };
			byte[] array2 = compress(array);
			byte[] array3 = uncompress(array2);
			// Compares element by element up to the decoded array's length and stops at the first
			// mismatch.
			for (int num = 0; num < array3.Length; num++)
			{
				if (array3[num] != array[num])
				{
					global::java.lang.System.@out.println("Failed to uncompress bytes ");
					break;
				}
			}
		}

		static TSCompress()
		{
			// Created once, when the class is first used, before any wrapper runs; every caller
			// shares these two instances.
			byteTransform = new global::com.soldetro.common.GzipCompressor();
			stringCodec = new global::com.soldetro.common.CompressedTextCodec();
		}
	}
}

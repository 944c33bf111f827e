/*
 * Translates user-interface strings through a resource bundle held by a lazily created single
 * instance. getMessageString turns the text into a bundle key by shortening long text and
 * replacing separator characters with underscores. It returns the bundle entry if one exists, and
 * otherwise returns the input with underscores shown as spaces. Text that starts with "#" is taken
 * as already translated and is returned without the marker. getFormattedString uses that marker so
 * its output can be passed through again unchanged.
 */
using System;
using MessageFormat = java.text.MessageFormat;
using Locale = java.util.Locale;
using ResourceBundle = java.util.ResourceBundle;

namespace com.soldetro.util.swing.locale
{
	
	public class TSMessage : global::java.lang.Object
	{
		/// <summary>
		/// Shared instance created on the first GetInstance call; its bundle is loaded once, in the
		/// constructor.
		/// </summary>
		internal static TSMessage Instance;
		
		private Locale locale;
		
		private ResourceBundle bundle;
		
		internal const string BundlePackage = "com.soldetro.util.swing.locale.";

		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID messageCallerId;
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private TSMessage() : base()
		{
			locale = new Locale("US");
			// The bundle is loaded with the caller identity supplied by getMessageCallerId.
			bundle = ResourceBundle.getBundle("com.soldetro.util.swing.locale.MessagesBundle", locale, getMessageCallerId());
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static TSMessage  GetInstance()
		{
			if ((global::System.Object) Instance == null)
			{
				Instance = new TSMessage();
			}
			return Instance;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual string getMessageString(string str)
		{
			string message = str;
			// A leading "#" marks finished text, e.g. "#Node A" returns "Node A" with no lookup.
			if (global::java.lang.String.instancehelper_startsWith(message, "#"))
			{
				return global::java.lang.String.instancehelper_substring(message, 1);
			}
			if (global::java.lang.String.instancehelper_length(str) > 80)
			{
				// Text over 80 characters is shortened to its first 40 and last 40 characters
				// around " ... " before it becomes a key.
				str = new global::java.lang.StringBuilder().append(global::java.lang.String.instancehelper_substring(str, 0, 40)).append(" ... ").append(global::java.lang.String.instancehelper_substring(str, global::java.lang.String.instancehelper_length(str) - 40)).toString();
			}
			// Spaces, colons, commas and newlines become underscores, so "Save As:" is looked up
			// as "Save_As_".
			str = global::java.lang.String.instancehelper_replaceAll(str, " |:|,|\n", "_");
            
			// All bundle keys are listed and searched on each call.
			if (global::java.util.Collections.list(bundle.getKeys()).contains(str))
			{
				message = bundle.getString(str);
				// Underscores in the translation are shown as spaces.
				return global::java.lang.String.instancehelper_replaceAll(message, "_", " ");
			}
			if (global::java.lang.String.instancehelper_endsWith(message, " "))
			{
				message = new global::java.lang.StringBuilder().append(global::java.lang.String.instancehelper_substring(message, 0, global::java.lang.String.instancehelper_length(message) - 1)).append("_").toString();
			}
			// Untranslated text keeps its original wording, with underscores turned into spaces,
			// e.g. "Open_File" becomes "Open File".
			string result = global::java.lang.String.instancehelper_replaceAll(message, "_", " ");
			return result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string  getString(string str)
		{
			return GetInstance().getMessageString(str);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string  getFormattedString(string str, object[] objarr)
		{
			// Translates the pattern, fills in the arguments and adds the "#" marker, e.g. "Node
			// {0}" with "A" gives "#Node A".
			return new global::java.lang.StringBuilder().append("#").append(MessageFormat.format(getString(str), objarr)).toString();
		}
		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID getMessageCallerId()
		{
			// Created on first use and then reused for the bundle lookup.
			if ((global::System.Object) messageCallerId == null)
			{
				messageCallerId = new TSMessage.MessageCallerIdentity();
			}
			return messageCallerId;
		}
		
		private sealed class MessageCallerIdentity : global::ikvm.@internal.CallerID
		{
			internal MessageCallerIdentity()
			{
			}
		}
	}
}

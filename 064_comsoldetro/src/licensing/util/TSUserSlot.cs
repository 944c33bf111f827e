/*
 * Represents one named-user license slot. It pairs a TSNamedUserID with the index, validAfter and
 * lastAccessed values inherited from TSSlot, decides whether the slot is free, and renders it as
 * an HTML list item. The time-out period is a static value shared by all slots.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.util;

namespace com.soldetro.licensing.util
{
	[SourceFile((string)null)]
	public class TSUserSlot : TSSlot
	{
		public static long ACTIVE_SLOT_VALID_TIME = 0L;

		public const string EMPTY_USER_SLOT = "EMPTY_USER_SLOT";

		private TSNamedUserID user;

		private static long timeOutPeriod;

		public static long DEFAULT_SLOT_TIMEOUT_PERIOD;

		public static long getTimeOutPeriod()
		{
			return timeOutPeriod;
		}

		public virtual object getUser()
		{
			return (object)user;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool isFree()
		{
			// A slot is free only when it is not in time-out and the user's value is exactly
			// EMPTY_USER_SLOT. A slot in time-out is never free, even if it is empty.
			return (isInTimeOut() || !java.lang.String.instancehelper_equals(((TSStringID)user).getValue(), EMPTY_USER_SLOT) ? 0 : 1) != 0;
		}

		public static void setTimeOutPeriod(long l)
		{
			timeOutPeriod = (long)l;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSUserSlot(int i, TSNamedUserID tsnuid, long l1, long l2)
			: base()
		{
			index = (int)i;
			user = tsnuid;
			validAfter = (long)l1;
			lastAccessed = (long)l2;
		}

		public virtual void setUser(TSNamedUserID tsnuid)
		{
			user = tsnuid;
		}

		/// <summary>
		/// Converts the user to text with String.valueOf and HTML-encodes it, so quotes or angle
		/// brackets in a name cannot end the value attribute early.
		/// </summary>
		private static string htmlAttributeValue(object o)
		{
			return System.Net.WebUtility.HtmlEncode(java.lang.String.valueOf(o));
		}

		/// <summary>
		/// Builds one form per slot, checking the cases in this order. In time-out it shows a
		/// disabled field with the user and the earliest time the slot can be used. A free slot
		/// gets an empty editable field, and the unrestricted user gets a disabled field reading
		/// Unrestricted!. Any other slot gets an editable field with the user, followed by either
		/// Never accessed or the last access time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toHtml()
		{
			string text = "";
			if (isInTimeOut())
			{
				java.lang.StringBuilder val = new java.lang.StringBuilder().append(text).append("<li>User name: <input disabled type = \"textfield\"name = \"userSlot_").append(socketLabel)
					.append("\" value = \"")
					.append(htmlAttributeValue((object)user))
					.append("\"/> Cannot use this slot before: ");
				text = val.append((object)new java.util.Date(getValidAfter())).append("</li>").toString();
			}
			else if (isFree())
			{
				text = new java.lang.StringBuilder().append(text).append("<li>User name: <input type = \"textfield\"\tname = \"userSlot_").append(socketLabel)
					.append("\" value = \"")
					.append("\"/></li>")
					.toString();
			}
			else if (((TSStringID)user).equals((object)com.soldetro.common.ConcurrentNamedUserLicense.unrestrictedUser))
			{
				text = new java.lang.StringBuilder().append(text).append("<li>User name: <input disabled type = \"textfield\"\tname = \"userSlot_").append(socketLabel)
					.append("\" value = \"")
					.append("Unrestricted!")
					.append("\"/></li>")
					.toString();
			}
			else
			{
				long num = getLastAccessed();
				if (num == NEVER_ACCESSED)
				{
					text = new java.lang.StringBuilder().append(text).append("<li>User name: <input type = \"textfield\"\tname = \"userSlot_").append(socketLabel)
						.append("\" value = \"")
						.append(htmlAttributeValue((object)user))
						.append("\"/>Never accessed</li>")
						.toString();
				}
				else
				{
					text = new java.lang.StringBuilder().append(text).append("<li>User name: <input type = \"textfield\"\tname = \"userSlot_").append(socketLabel)
						.append("\" value = \"")
						.append(htmlAttributeValue((object)user))
						.append("\"/> Last accessed at ")
						.append((object)new java.util.Date(num))
						.append("</li>")
						.toString();
				}
			}
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Joins index, user and validAfter with colons.
			return new java.lang.StringBuilder().append(index).append(":").append(((TSStringID)user).toString())
				.append(":")
				.append(validAfter)
				.toString();
		}

		/// <summary>
		/// Orders slots by their users using TSNamedUserID.compareTo. Any object that is not a
		/// TSUserSlot compares as equal and returns 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int CompareTo(object obj)
		{
			int num = 0;
			if (obj is TSUserSlot)
			{
				TSUserSlot tSUserSlot = (TSUserSlot)obj;
				num = ((TSNamedUserID)getUser()).compareTo((TSNamedUserID)tSUserSlot.getUser());
			}
			return num;
		}
	}
}

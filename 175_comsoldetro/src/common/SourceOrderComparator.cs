/*
 * Comparator for LabelNode objects that yields -1 when the first node's chosen id is smaller and 1
 * otherwise.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.common {
	/// <summary>
	/// Ordering by attached object id. When both share one attachment, they are ordered by
	/// GetFirstSide().GetId() instead.
	/// </summary>
	internal sealed class SourceOrderComparator : global::java.lang.Object, global::java.util.Comparator {
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SourceOrderComparator()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int compare(object o1, object o2)
		{
			global::com.soldetro.common.LabelNode labelNode = (global::com.soldetro.common.LabelNode)o1;
			global::com.soldetro.common.LabelNode labelNode2 = (global::com.soldetro.common.LabelNode)o2;
			int num;
			int num2;
			// Attachments are compared by reference, so two distinct attached objects that happen
			// to share an id still fall through to the attachment ids.
			if ((object)labelNode.GetAttached() == (object)labelNode2.GetAttached())
			{
				num = labelNode.GetFirstSide().GetId();
				num2 = labelNode2.GetFirstSide().GetId();
			}
			else
			{
				num = labelNode.GetAttached().GetId();
				num2 = labelNode2.GetAttached().GetId();
			}
			if (num < num2)
			{
				return -1;
			}
			return 1;
		}

		/// <summary>
		/// Comparator equality defers to the java.lang.Object equality helper.
		/// </summary>
		bool global::java.util.Comparator.equals(object obj)
		{
			return global::java.lang.Object.instancehelper_equals((object)this, obj);
		}
	}
}

/*
 * A numbered slot bound to a host id, with the valid-after time and last access time kept by
 * TSSlot. A slot is free only when it holds the EMPTY_HOST_SLOT marker and is not in timeout.
 * toHtml picks one of five list-item forms from that state, and CompareTo orders slots by host id.
 * The timeout period is a static setting shared by every host slot; this class only stores and
 * returns it.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.licensing.util
{

    public class TSHostSlot : TSSlot
    {
        /// <summary>
        /// Never assigned to timeOutPeriod here; that static field starts at 0 until
        /// setTimeOutPeriod is called.
        /// </summary>
        public const long DEFAULT_SLOT_TIMEOUT_PERIOD = 60000L;

        public const string EMPTY_HOST_SLOT = "EMPTY_HOST_SLOT";

        public static long getTimeOutPeriod()
        {
            return TSHostSlot.timeOutPeriod;
        }

        public static void setTimeOutPeriod(long l)
        {
            TSHostSlot.timeOutPeriod = l;
        }

        public virtual object getHost()
        {
            return host;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isFree()
        {
            // Free means not in timeout and a host value equal to EMPTY_HOST_SLOT, so host must
            // not be null; e.g. an empty slot whose validAfter is still in the future is not free.
            return (isInTimeOut() || !host.getValue().Equals((object)TSHostSlot.EMPTY_HOST_SLOT) ? false : true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSHostSlot(int i, global::com.soldetro.licensing.TSHostID tshid, long l1, long l2)
        {
index = i;
host = tshid;
validAfter = l1;
lastAccessed = l2;
        }

        public virtual void setHost(global::com.soldetro.licensing.TSHostID tshid)
        {
            host = tshid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toHtml()
        {
string str;
str = "";
// The checks run in this order, so a slot in timeout shows as a disabled field with its
// valid-after date even when it is empty, and only after that does a free slot show an empty
// editable field.
if (isInTimeOut())
{
    str = new java.lang.StringBuilder().append((string)str).append("<li>Host id: <input disabled type = \"textfield\"name = \"hostSlot_").append(socketLabel).append("\" value = \"").append((object)host).append("\"/> Cannot use this slot before: ").append((object)new java.util.Date(this.getValidAfter())).append("</li>").toString();
}
else if (isFree())
{
    str = new java.lang.StringBuilder().append((string)str).append("<li>Host id: <input type = \"textfield\"\tname = \"hostSlot_").append(socketLabel).append("\" value = \"").append("\"/></li>").toString();
}
else if (((com.soldetro.licensing.util.TSStringID)host).equals((object)global::com.soldetro.common.UnrestrictedHostRestriction.UnrestrictedHostId))
{
    str = new java.lang.StringBuilder().append((string)str).append("<li>Host id: <input disabled type = \"textfield\"\tname = \"hostSlot_").append(socketLabel).append("\" value = \"").append("Unrestricted!").append("\"/></li>").toString();
}
else
{
    long lastAccessedAt = getLastAccessed();

    // An occupied slot with no recorded access says so instead of printing a date.
    if (lastAccessedAt == NEVER_ACCESSED)
    {
        str = new java.lang.StringBuilder().append((string)str).append("<li>Host id: <input type = \"textfield\"\tname = \"hostSlot_").append(socketLabel).append("\" value = \"").append((object)host).append("\"/> Never accessed</li>").toString();
    }
    else
    {
        str = new java.lang.StringBuilder().append((string)str).append("<li>Host id: <input type = \"textfield\"\tname = \"hostSlot_").append(socketLabel).append("\" value = \"").append((object)host).append("\"/> Last accessed at ").append((object)new java.util.Date(lastAccessedAt)).append("</li>").toString();
    }
}

return (string)str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
// Colon-separated index:host:validAfter:lastAccessed, e.g. 2:abc:0:-9223372036854775807 for a
// never-accessed slot.
return new java.lang.StringBuilder().append(index).append(":").append(((com.soldetro.licensing.util.TSStringID)host).toString()).append(":").append(this.validAfter).append(":").append(this.lastAccessed).toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int CompareTo(object obj)
        {
int result;
result = 0;
// Any other object compares as equal (0); between host slots the order is the host ids' own order.
if (obj is TSHostSlot)
{
    TSHostSlot hostSlot = (TSHostSlot)obj;
    result = ((com.soldetro.licensing.TSHostID)getHost()).compareTo(hostSlot.getHost());
}

return result;
        }

        public static int ACTIVE_SLOT_VALID_TIME = 0;
        private com.soldetro.licensing.TSHostID host;
        private static long timeOutPeriod;
    }
}

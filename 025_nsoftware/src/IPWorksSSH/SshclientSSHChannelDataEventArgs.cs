/*
 * Holds the data for a channel data event: a channel id and the raw data bytes, which can also be
 * read as a string.
 */
using System;
using nsoftware.IPWorksSSH;

namespace nsoftware.IPWorksSSH {
   public class SshclientSSHChannelDataEventArgs : EventArgs {
      public string ChannelId {
         get {return _ChannelId;}
      }
      internal string _ChannelId = null;


      public byte[] ChannelDataB {
         get {return _ChannelDataB;}
      }
      internal byte[] _ChannelDataB = null;

      /// <summary>
      /// Built on every read by passing ChannelDataB to iph80e.a, so no string is cached.
      /// </summary>
      public string ChannelData {
         get {return nsoftware.core.j2cs.iph80e.a(ChannelDataB);}
      }
   }
}

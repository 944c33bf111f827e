/*
 * Holds the data for a channel request event: the channel id, the request type, a reply flag that
 * starts false, and the raw request bytes, which can also be read as a string. Only the assembly
 * sets these fields.
 */
using System;
using nsoftware.IPWorksSSH;

namespace nsoftware.IPWorksSSH {
   public class SshclientSSHChannelRequestEventArgs : EventArgs {
      public string ChannelId {
         get {return _ChannelId;}
      }
      internal string _ChannelId = null;


      public string Type {
         get {return _Type;}
      }
      internal string _Type = null;


      public bool Reply {
         get {return _Reply;}
      }
      internal bool _Reply = false;


      public byte[] RequestDataB {
         get {return _RequestDataB;}
      }
      internal byte[] _RequestDataB = null;

      /// <summary>
      /// Recomputed from RequestDataB through iph80e.a on every read.
      /// </summary>
      public string RequestData {
         get {return nsoftware.core.j2cs.iph80e.a(RequestDataB);}
      }
   }
}

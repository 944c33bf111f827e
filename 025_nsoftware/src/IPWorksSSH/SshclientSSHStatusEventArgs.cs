/*
 * Holds the data for a status event, which is a single message set inside the assembly and null by
 * default.
 */
using System;
using nsoftware.IPWorksSSH;

namespace nsoftware.IPWorksSSH {
   public class SshclientSSHStatusEventArgs : EventArgs {
      public string Message {
         get {return _Message;}
      }
      internal string _Message = null;

   }
}

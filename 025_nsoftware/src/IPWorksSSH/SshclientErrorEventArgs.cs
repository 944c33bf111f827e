/*
 * Holds the data for an error event: an error code that starts at zero and a description that
 * starts null, both filled in inside the assembly.
 */
using System;

namespace nsoftware.IPWorksSSH {
   public class SshclientErrorEventArgs : EventArgs {
      public int ErrorCode {
         get {return _ErrorCode;}
      }
      internal int _ErrorCode = 0;


      public string Description {
         get {return _Description;}
      }
      internal string _Description = null;

   }
}

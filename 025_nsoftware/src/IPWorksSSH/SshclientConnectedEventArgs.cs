/*
 * Holds the data for a connected event: a status code that starts at zero and a description that
 * starts null, both set only inside the assembly.
 */
using System;

namespace nsoftware.IPWorksSSH {
   public class SshclientConnectedEventArgs : EventArgs {
      public int StatusCode {
         get {return _StatusCode;}
      }
      internal int _StatusCode = 0;


      public string Description {
         get {return _Description;}
      }
      internal string _Description = null;

   }
}

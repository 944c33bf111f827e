/*
 * Holds the data for a connection status event: the event name, a status code and a description.
 * They start as null, zero and null, and only the assembly can set them.
 */
using System;

namespace nsoftware.IPWorksSSH {
   public class SshclientConnectionStatusEventArgs : EventArgs {
      public string ConnectionEvent {
         get {return _ConnectionEvent;}
      }
      internal string _ConnectionEvent = null;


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

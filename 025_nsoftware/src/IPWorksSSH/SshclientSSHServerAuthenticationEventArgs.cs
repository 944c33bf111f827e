/*
 * Holds the data for a server authentication event: the raw host key, also readable as a string,
 * plus its fingerprint and key algorithm. Only the assembly fills these values.
 */
using System;
using nsoftware.IPWorksSSH;

namespace nsoftware.IPWorksSSH {
   public class SshclientSSHServerAuthenticationEventArgs : EventArgs {
      public byte[] HostKeyB {
         get {return _HostKeyB;}
      }
      internal byte[] _HostKeyB = null;

      /// <summary>
      /// Derived from HostKeyB through iph80e.a on each read.
      /// </summary>
      public string HostKey {
         get {return nsoftware.core.j2cs.iph80e.a(HostKeyB);}
      }

      public string Fingerprint {
         get {return _Fingerprint;}
      }
      internal string _Fingerprint = null;


      public string KeyAlgorithm {
         get {return _KeyAlgorithm;}
      }
      internal string _KeyAlgorithm = null;


      /// <summary>
      /// The only writable property, so event handlers can change it. It starts false.
      /// </summary>
      public bool Accept {
         get {return _Accept;}
         set {_Accept = value;}
      }
      internal bool _Accept = false;

   }
}

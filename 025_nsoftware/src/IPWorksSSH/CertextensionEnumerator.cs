/*
 * Enumerator that walks an inner IEnumerator and passes each non-null current item through the
 * wrap delegate supplied by its creator, turning it into a CertExtension. MoveNext and Reset go
 * straight to the inner enumerator. Dispose only drops that reference, after which any further
 * call throws NullReferenceException.
 */
using System.Collections;
using System.Collections.Generic;

using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  public class CertExtensionEnumerator : IEnumerator<CertExtension> {
    private iph80aq Wrap;
    private IEnumerator m_Enumerator = null;

    internal CertExtensionEnumerator(IEnumerator enumerator, iph80aq wrap) { 
      m_Enumerator = enumerator;
      Wrap = wrap;
    }

    protected object WrapHelper(object o) { 
      return o == null ? null : Wrap(o);
    }

    public CertExtension Current {
      get { return (CertExtension) WrapHelper(m_Enumerator.Current); }
    }

    object IEnumerator.Current {
      get { return WrapHelper(m_Enumerator.Current); }
    }

    public bool MoveNext() {
      return m_Enumerator.MoveNext();
    }

    public void Reset() {
      m_Enumerator.Reset();
    }

    public void Dispose() {
      m_Enumerator = null;
    }
  }
}

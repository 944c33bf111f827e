/*
 * Defines the argument objects handed to Certmgr event handlers: one each for certificate chain
 * entries, listed certificates, errors, listed keys and listed stores. Each class exposes get-only
 * public properties over internal fields. Only code inside this assembly can fill them before an
 * event is raised, and handlers can only read them. Fields that are never set keep their defaults
 * of null, zero or false.
 */
using System;
using System.ComponentModel;
using nsoftware.IPWorksSSH;
using nsoftware.Sys.Internal.Private;

namespace nsoftware.IPWorksSSH
{
  public class CertmgrCertChainEventArgs : EventArgs
  {
    internal Byte[] _CertEncodedB = null;
    public Byte[] CertEncodedB
    {
      get
      {
        return _CertEncodedB;
      }
    }

    /// <summary>
    /// Not stored: it is computed from CertEncodedB on every read, so while no encoded bytes were
    /// set, the helper is given null.
    /// </summary>
    public String CertEncoded
    {
      get
      {
        return nsoftware.core.j2cs.iph80e.a(CertEncodedB);
      }
    }

    internal String _CertSubject = null;
    public String CertSubject
    {
      get
      {
        return _CertSubject;
      }
    }

    internal String _CertIssuer = null;
    public String CertIssuer
    {
      get
      {
        return _CertIssuer;
      }
    }

    internal String _CertSerialNumber = null;
    public String CertSerialNumber
    {
      get
      {
        return _CertSerialNumber;
      }
    }

    /// <summary>
    /// Both trust values stay 0 until the raising code assigns them, and this class puts no range
    /// on either.
    /// </summary>
    internal Int32 _TrustStatus = 0;
    public int TrustStatus
    {
      get
      {
        return _TrustStatus;
      }
    }

    internal Int32 _TrustInfo = 0;
    public int TrustInfo
    {
      get
      {
        return _TrustInfo;
      }
    }

  }

  public class CertmgrCertListEventArgs : EventArgs
  {
    internal Byte[] _CertEncodedB = null;
    public Byte[] CertEncodedB
    {
      get
      {
        return _CertEncodedB;
      }
    }

    /// <summary>
    /// Same on-demand conversion as in CertmgrCertChainEventArgs; nothing is cached between reads.
    /// </summary>
    public String CertEncoded
    {
      get
      {
        return nsoftware.core.j2cs.iph80e.a(CertEncodedB);
      }
    }

    internal String _CertSubject = null;
    public String CertSubject
    {
      get
      {
        return _CertSubject;
      }
    }

    internal String _CertIssuer = null;
    public String CertIssuer
    {
      get
      {
        return _CertIssuer;
      }
    }

    internal String _CertSerialNumber = null;
    public String CertSerialNumber
    {
      get
      {
        return _CertSerialNumber;
      }
    }

    /// <summary>
    /// False unless the raising code sets it, so an unset value reads as no private key.
    /// </summary>
    internal Boolean _HasPrivateKey = false;
    public bool HasPrivateKey
    {
      get
      {
        return _HasPrivateKey;
      }
    }

  }

  public class CertmgrErrorEventArgs : EventArgs
  {
    /// <summary>
    /// ErrorCode defaults to 0 and Description to null when the event is raised without filling
    /// them.
    /// </summary>
    internal Int32 _ErrorCode = 0;
    public int ErrorCode
    {
      get
      {
        return _ErrorCode;
      }
    }

    internal String _Description = null;
    public String Description
    {
      get
      {
        return _Description;
      }
    }

  }

  public class CertmgrKeyListEventArgs : EventArgs
  {
    internal String _KeyContainer = null;
    public String KeyContainer
    {
      get
      {
        return _KeyContainer;
      }
    }

    internal Int32 _KeyType = 0;
    public int KeyType
    {
      get
      {
        return _KeyType;
      }
    }

    internal String _AlgId = null;
    public String AlgId
    {
      get
      {
        return _AlgId;
      }
    }

    internal Int32 _KeyLen = 0;
    public int KeyLen
    {
      get
      {
        return _KeyLen;
      }
    }

  }

  public class CertmgrStoreListEventArgs : EventArgs
  {
    internal String _CertStore = null;
    public String CertStore
    {
      get
      {
        return _CertStore;
      }
    }

  }

}

/*
 * Declares platform invoke bindings for the Windows cryptography API. The key and provider
 * functions each have two imports: one from advapi32.dll for desktop Windows and one from
 * coredll.dll for Windows CE. The certificate functions come only from crypt32.dll. The internal
 * wrappers at the end choose between the paired imports on every call by comparing
 * Environment.OSVersion.Platform with WinCE, so callers never name a DLL. The crypt32 imports are
 * exposed directly, and Cert in the same namespace uses them for context, store and property work.
 */
using System;
using System.Runtime.InteropServices;

namespace nsoftware.core {
  internal class CryptoApi : nsoftware.Sys.Internal.Private.iph80f {
    /// <summary>
    /// Signature of the per-store callback that CertEnumSystemStore invokes. The instance passed in
    /// is marshalled as a native function pointer, so it has to stay referenced for as long as
    /// native code can call it.
    /// </summary>
    internal delegate bool CertEnumSystemStoreCallback(IntPtr A_0, uint A_1, IntPtr A_2, IntPtr A_3, IntPtr A_4);
    /// <summary>
    /// With CharSet.Auto and no ExactSpelling, the marshaller resolves the entry point to the ANSI
    /// or wide-character export of CryptAcquireContext and marshals the two string arguments to
    /// match; the CE twin below follows the same rule.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "CryptAcquireContext")]
    static extern bool CryptAcquireContextDesktop(ref IntPtr A_0, string A_1, string A_2, uint A_3, uint A_4);

    [DllImport("coredll.dll", CharSet = CharSet.Auto, EntryPoint = "CryptAcquireContext")]
    static extern bool CryptAcquireContextCe(ref IntPtr A_0, string A_1, string A_2, uint A_3, uint A_4);


    [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "CryptReleaseContext")]
    static extern bool CryptReleaseContextDesktop(IntPtr A_0, uint A_1);

    [DllImport("coredll.dll", CharSet = CharSet.Auto, EntryPoint = "CryptReleaseContext")]
    static extern bool CryptReleaseContextCe(IntPtr A_0, uint A_1);

    /// <summary>
    /// The ref IntPtr receives the new key handle when the call returns true; handles from
    /// GenerateKey and GetUserKey are released through DestroyKey.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "CryptGenKey")]
    static extern bool CryptGenKeyDesktop(IntPtr A_0, int A_1, uint A_2, ref IntPtr A_3);

    [DllImport("coredll.dll", EntryPoint = "CryptGenKey")]
    static extern bool CryptGenKeyCe(IntPtr A_0, int A_1, uint A_2, ref IntPtr A_3);

    [DllImport("advapi32.dll", EntryPoint = "CryptDestroyKey")]
    static extern bool CryptDestroyKeyDesktop(IntPtr A_0);

    [DllImport("coredll.dll", EntryPoint = "CryptDestroyKey")]
    static extern bool CryptDestroyKeyCe(IntPtr A_0);

    /// <summary>
    /// A_3 is in/out: it carries the buffer size in and the number of bytes needed or written out,
    /// which lets a caller size the buffer with a first call; CryptGetKeyParam and CryptExportKey
    /// use the same convention.
    /// </summary>
    [DllImport("advapi32.dll", EntryPoint = "CryptGetProvParam")]
    static extern bool CryptGetProvParamDesktop(IntPtr A_0, uint A_1, [MarshalAs(UnmanagedType.LPArray)] byte[] A_2, ref int A_3, uint A_4);

    [DllImport("coredll.dll", EntryPoint = "CryptGetProvParam")]
    static extern bool CryptGetProvParamCe(IntPtr A_0, uint A_1, [MarshalAs(UnmanagedType.LPArray)] byte[] A_2, ref int A_3, uint A_4);

    [DllImport("advapi32.dll", EntryPoint = "CryptGetKeyParam")]
    static extern bool CryptGetKeyParamDesktop(IntPtr A_0, uint A_1, [MarshalAs(UnmanagedType.LPArray)] byte[] A_2, ref int A_3, uint A_4);

    [DllImport("coredll.dll", EntryPoint = "CryptGetKeyParam")]
    static extern bool CryptGetKeyParamCe(IntPtr A_0, uint A_1, [MarshalAs(UnmanagedType.LPArray)] byte[] A_2, ref int A_3, uint A_4);

    [DllImport("advapi32.dll", EntryPoint = "CryptGetUserKey")]
    static extern bool CryptGetUserKeyDesktop(IntPtr A_0, int A_1, ref IntPtr A_2);

    [DllImport("coredll.dll", EntryPoint = "CryptGetUserKey")]
    static extern bool CryptGetUserKeyCe(IntPtr A_0, int A_1, ref IntPtr A_2);

    [DllImport("advapi32.dll", EntryPoint = "CryptExportKey")]
    static extern bool CryptExportKeyDesktop(IntPtr A_0, IntPtr A_1, int A_2, int A_3, [MarshalAs(UnmanagedType.LPArray)] byte[] A_4, ref int A_5);

    [DllImport("coredll.dll", EntryPoint = "CryptExportKey")]
    static extern bool CryptExportKeyCe(IntPtr A_0, IntPtr A_1, int A_2, int A_3, [MarshalAs(UnmanagedType.LPArray)] byte[] A_4, ref int A_5);


    /// <summary>
    /// Certificate contexts are reference counted, so every pointer returned by
    /// CertDuplicateCertificateContext needs its own CertFreeCertificateContext; Cert.SetContext
    /// and Clone keep separate references this way.
    /// </summary>
    [DllImport("crypt32.dll")]
    internal static extern unsafe iph80a4* CertDuplicateCertificateContext(iph80a4* A_0);
    [DllImport("crypt32.dll")]
    internal static extern unsafe int CertFreeCertificateContext(iph80a4* A_0);
    [DllImport("crypt32.dll")]
    internal static extern bool CertCloseStore(IntPtr A_0, int A_1);
    [DllImport("crypt32.dll", CharSet = CharSet.Auto)]
    internal static extern unsafe int CertNameToStr(int A_0, ref iph80e A_1, uint A_2, char* A_3, int A_4);
    /// <summary>
    /// The last argument is the context from the previous match, letting a caller walk all matches
    /// by feeding each result back in.
    /// </summary>
    [DllImport("crypt32.dll")]
    internal static extern unsafe iph80a4* CertFindCertificateInStore(IntPtr A_0, int A_1, int A_2, int A_3, IntPtr A_4, iph80a4* A_5);
    [DllImport("crypt32.dll", CharSet = CharSet.Auto)]
    internal static extern bool CertStrToName(int A_0, string A_1, int A_2, IntPtr A_3, IntPtr A_4, ref int A_5, IntPtr A_6);
    [DllImport("crypt32.dll", CharSet = CharSet.Auto)]
    internal static extern IntPtr CertOpenStore(int A_0, int A_1, IntPtr A_2, int A_3, string A_4);
    [DllImport("crypt32.dll", CharSet = CharSet.Auto)]
    internal static extern unsafe IntPtr PFXImportCertStore(iph80e* A_0, string A_1, uint A_2);
    [DllImport("crypt32.dll", CharSet = CharSet.Auto)]
    internal static extern unsafe bool PFXExportCertStore(IntPtr A_0, void* A_1, string A_2, uint A_3);
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CertDeleteCertificateFromStore(iph80a4* A_0);
    [DllImport("crypt32.dll")]
    internal static extern unsafe int CertGetCertificateChain(IntPtr A_0, iph80a4* A_1, IntPtr A_2, void* A_3, void* A_4, int A_5, IntPtr A_6, ref iph80a1* A_7);
    [DllImport("crypt32.dll")]
    internal static extern void CertFreeCertificateChain(IntPtr A_0);
    [DllImport("crypt32.dll")]
    internal static extern bool CertEnumSystemStore(int A_0, IntPtr A_1, IntPtr A_2, CertEnumSystemStoreCallback A_3);
    [DllImport("crypt32.dll")]
    internal static extern int CertGetPublicKeyLength(int A_0, IntPtr A_1);
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CertGetIntendedKeyUsage(int A_0, iph80bo* A_1, ref int A_2, int A_3);
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CertGetEnhancedKeyUsage(iph80a4* A_0, int A_1, iph80ct* A_2, ref int A_3);
    [DllImport("crypt32.dll")]
    internal static extern IntPtr CertCreateCertificateContext(int A_0, [MarshalAs(UnmanagedType.LPArray)] byte[] A_1, int A_2);
    /// <summary>
    /// The two overloads of this export differ only in the buffer type. Passing IntPtr.Zero for the
    /// buffer, as HasPrivateKey does, asks only for the size through A_3.
    /// </summary>
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CertGetCertificateContextProperty(iph80a4* A_0, int A_1, IntPtr A_2, ref int A_3);
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CertGetCertificateContextProperty(iph80a4* A_0, int A_1, iph80n* A_2, ref int A_3);
    /// <summary>
    /// The ref bool output tells the caller whether it should free the returned provider handle,
    /// and the ref int output receives the key spec that ExportPrivateKey passes on to GetUserKey.
    /// </summary>
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptAcquireCertificatePrivateKey(iph80a4* A_0, int A_1, void* A_2, ref IntPtr A_3, ref int A_4, ref bool A_5);
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptExportPublicKeyInfo(IntPtr A_0, int A_1, int A_2, iph80bx* A_3, ref int A_4);
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CryptSignAndEncodeCertificate(IntPtr A_0, int A_1, int A_2, int A_3, void* A_4, iph80ar* A_5, IntPtr A_6, byte* A_7, ref int A_8);
    [DllImport("crypt32.dll")]
    internal static extern bool CryptDecodeObject(int A_0, int A_1, [MarshalAs(UnmanagedType.LPArray)] byte[] A_2, int A_3, int A_4, [MarshalAs(UnmanagedType.LPArray)] byte[] A_5, ref int A_6);
    [DllImport("crypt32.dll")]
    internal static extern unsafe iph80by* CryptFindOIDInfo(uint A_0, [MarshalAs(UnmanagedType.LPArray)] byte[] A_1, int A_2);
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CertAddEncodedCertificateToStore(IntPtr A_0, int A_1, byte* A_2, int A_3, int A_4, ref iph80a4* A_5);
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CertAddCertificateContextToStore(IntPtr A_0, iph80a4* A_1, int A_2, iph80a4** A_3);
    [DllImport("crypt32.dll")]
    internal static extern unsafe bool CertSetCertificateContextProperty(iph80a4* A_0, int A_1, int A_2, void* A_3);


    /// <summary>
    /// Returns the native result unchanged; on success provider holds a context handle to be given
    /// back through ReleaseContext. Since the platform check runs before each call, the CE import
    /// is bound only when running on Windows CE.
    /// </summary>
    internal static bool AcquireContext(ref IntPtr provider, string container, string providerName, uint providerType, uint flags) {
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE) {
        return CryptAcquireContextDesktop(ref provider, container, providerName, providerType, flags);
      }
      return CryptAcquireContextCe(ref provider, container, providerName, providerType, flags);
    }



    internal static bool ReleaseContext(IntPtr provider, uint flags) {
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE) {
        return CryptReleaseContextDesktop(provider, flags);
      }
      return CryptReleaseContextCe(provider, flags);
    }



    /// <summary>
    /// On success key receives a handle that must later go to DestroyKey.
    /// </summary>
    internal static bool GenerateKey(IntPtr provider, int algorithm, uint flags, ref IntPtr key) {
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE) {
        return CryptGenKeyDesktop(provider, algorithm, flags, ref key);
      }
      return CryptGenKeyCe(provider, algorithm, flags, ref key);
    }


    internal static bool DestroyKey(IntPtr key) {
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE) {
        return CryptDestroyKeyDesktop(key);
      }
      return CryptDestroyKeyCe(key);
    }


    /// <summary>
    /// This is a thin dispatcher with no result checking or buffer sizing, so callers handle false
    /// returns and retries themselves.
    /// </summary>
    internal static bool GetProvParam(IntPtr provider, uint param, byte[] data, ref int length, uint flags) {
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE) {
        return CryptGetProvParamDesktop(provider, param, data, ref length, flags);
      }
      return CryptGetProvParamCe(provider, param, data, ref length, flags);
    }

    internal static bool GetKeyParam(IntPtr key, uint param, byte[] data, ref int length, uint flags) {
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE) {
        return CryptGetKeyParamDesktop(key, param, data, ref length, flags);
      }
      return CryptGetKeyParamCe(key, param, data, ref length, flags);
    }


    /// <summary>
    /// keySpec chooses which of the container's key pairs to open; ExportPrivateKey feeds it the
    /// key spec returned by CryptAcquireCertificatePrivateKey.
    /// </summary>
    internal static bool GetUserKey(IntPtr provider, int keySpec, ref IntPtr key) {
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE) {
        return CryptGetUserKeyDesktop(provider, keySpec, ref key);
      }
      return CryptGetUserKeyCe(provider, keySpec, ref key);
    }

    /// <summary>
    /// Passing IntPtr.Zero as exportKey, as ExportPrivateKey does, asks for the blob without
    /// wrapping it under another key. If data is too small, the call fails and sets length to the
    /// size needed, which ExportPrivateKey uses to grow its buffer once.
    /// </summary>
    internal static bool ExportKey(IntPtr key, IntPtr exportKey, int blobType, int flags, byte[] data, ref int length) {
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE) {
        return CryptExportKeyDesktop(key, exportKey, blobType, flags, data, ref length);
      }
      return CryptExportKeyCe(key, exportKey, blobType, flags, data, ref length);
    }
  }
}

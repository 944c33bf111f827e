/*
 * Creates, imports, exports, lists and deletes certificates and key containers through native
 * CryptoAPI calls, keeping the current certificate, store settings and key options as fields.
 * Generation, request and import share one pattern: open a provider on a named container, export
 * or sign into fixed-size pinned buffers, add the encoding to the current store, and tie it to the
 * container through a key-provider property. The listing methods replace the output writer, and
 * each item found goes to the report methods, which notify the optional listener and append a
 * tab-separated line. Reset runs before the store is first built, because the store is constructed
 * from the location, name and password that Reset sets.
 */
using System.Text;
using nsoftware.IPWorksSSH;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace nsoftware.core
{
	internal partial class iph80b5 : iph80g
	{
		/// <summary>
		/// Delegate passed to the system-store enumeration in t and i; the constructor points it at
		/// OnSystemStore.
		/// </summary>
		private iph80aj.ca storeCallback;

        /// <summary>
        /// Synchronized locks this instance for the add and the remove, so concurrent changes to
        /// the delegate chain cannot lose an entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddStoreCallback(iph80aj.ca callback) { storeCallback += callback; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void RemoveStoreCallback(iph80aj.ca callback) { storeCallback -= callback; }

		/// <summary>
		/// certificateData mirrors the last non-null certificate assigned through a(iph80f);
		/// clearing the certificate leaves it unchanged.
		/// </summary>
		private iph80f certificate = new iph80f();
		private nsoftware.core.j2cs.iph80n certificateData = new nsoftware.core.j2cs.iph80n();
		private int keyExponent = 1;
		private string subjectSetting = "";
		private string serialText = "";
		private string issuerSetting = "";
		private string extraSetting = "";
		private int keyType = 1;
		private int validityDays = 365;
		private int keyLength = 1024;
		private string providerName = "Microsoft Base Cryptographic Provider v1.0";
		private string modeSetting = "";
		private string nameSetting = "";
		private string optionSetting = "";
		private int intSetting = 0;
		private int newKeyLength = 1024;
		private string errorText = "";
		private int storeLocation = 0;
        /// <summary>
        /// The store settings default to location 0, the bytes of "MY" and the iph80q.ho password,
        /// and Reset restores these same values.
        /// </summary>
        private string storePassword = iph80q.ho;
        private byte[] storeName = iph80dj.d("MY");
        private iph80cs store = null;

        /// <summary>
        /// Each listing method (v, t, i, l) creates this writer anew and returns its text. The
        /// report methods write to it, so one of those methods must have run first.
        /// </summary>
        private System.IO.StringWriter output = null;
        /// <summary>
        /// Set only when the owner passed to the constructor is an iph80ak; each report goes to it
        /// first when it is present.
        /// </summary>
        private iph80ak listener = null;
        private iph80br nameHelper = new iph80br();
        /// <summary>
        ///The Constructor.
        /// </summary>
		internal iph80b5(object owner, object obj) : base(obj)
		{
			if (owner is iph80ak)
			{
				listener = (iph80ak) owner;
			}
			// This is a plain assignment, so it replaces the delegate chain rather than adding to
			// it.
			storeCallback = new iph80aj.ca(OnSystemStore);
			Reset();
			store = new iph80cs(storeLocation, storeName, storePassword, obj);
		}

        /// <summary>
        ///Clean up resources used internally.
        /// </summary>
		public override void bp(bool disposing)
		{
			// Clearing goes through a(iph80f), so certificateData keeps its last value; the store
			// reference is dropped before base disposal.
			a((iph80f)null);
			store = null;
			base.bp(disposing);
		}

		/// <summary>
		/// Copies length bytes from unmanaged memory into a managed array and passes them through
		/// iph80dj.a(8, ...) and then iph80dj.b; l uses it for the serial number bytes.
		/// </summary>
		private unsafe String BytesToText(byte* data, int length)
		{
			byte[] bytes = new byte[length];
			for (int index = 0; index < length; index++) bytes[index] = data[index];
			return iph80dj.b(iph80dj.a(8, bytes));
		}


		internal nsoftware.core.j2cs.iph80n d()
		{
			return certificateData;
		}

		internal iph80f f()
		{
			return certificate;
		}

		/// <summary>
		/// Assigning null clears certificate but keeps certificateData, which is refreshed from
		/// value.ah() only for a non-null value.
		/// </summary>
		internal void a(iph80f value)
		{
			certificate = value;
			if (value != null)
			{
				certificateData = value.ah();
			} 
		}

		internal void a(int location)
		{
			storeLocation = location;
		}

		internal int h()
		{
			return storeLocation;
		}

		internal void b(byte[] name)
		{
			a(name, 0, name.Length);
		}

		internal void a(byte[] name, int offset, int length)
		{
			storeName = iph80dj.g(name, offset, length);
		}

		internal byte[] g()
		{
			return storeName;
		}

		internal void a(string password)
		{
			storePassword = password;
		}

		internal string u()
		{
			return storePassword;
		}

        internal int b()
        {
            return validityDays;
        }

        internal void b(int days)
        {
            validityDays = days;
        }

        internal int q()
        {
            return keyLength;
        }

        internal void d(int length)
        {
            keyLength = length;
        }

        internal int n()
        {
            return keyType;
        }

        internal void c(int type)
        {
            // Only key types 1 and 2 are accepted; any other value raises error 202 and leaves
            // keyType as it was.
            if (!(type == 2 || type == 1))
            {
                throw new iph80bd(202, "KeyType must be either 1 or 2.");
            }
            else
            {
                keyType = type;
            }
        }

        internal String k()
        {
            return providerName;
        }

        internal void f(String name)
        {
    	    providerName = name;
        }

		internal void b(String text)
		{
			if (text == null) text = "";
			serialText = iph80dj.a(8, text);
		}

		/// <summary>
		/// Handles four setting names. When setting.a() is true, the current value is returned as
		/// text, for example "365" for CertValidityTime at the default. Otherwise the value is
		/// stored from setting.b(), or from setting.c() for CSP, and CertKeyType goes through the
		/// check in c(int). Any other name goes to the base class.
		/// </summary>
		protected internal override string bo(iph80de setting)
		{
			if (setting.a("CertValidityTime")) 
			{
				if (setting.a()) return iph80q.ho + b(); 
				else 
				{
					b(setting.b());
					return iph80q.ho;
				}
			} 
			else if (setting.a("CertKeyLength")) 
			{
				if (setting.a()) return iph80q.ho + q(); 
				else 
				{
					d(setting.b());
					return iph80q.ho;
				}
			} 
			else if (setting.a("CSP")) 
			{
				if (setting.a()) return k();
				else 
				{
					f(setting.c());
					return iph80q.ho;
				}
			} 
			else if (setting.a("CertKeyType")) 
			{
				if (setting.a()) return "" + n();
				else 
				{
					c(setting.b());
					return iph80q.ho;
				}
			} 
			return base.bo(setting);
		}

		internal void h(String encoded)
		{
			a(new iph80f(encoded));
		}

		/// <summary>
		/// Requires a current certificate and raises error 272 without one. A failure while opening
		/// fileName maps to error 303 and any later failure maps to 305; an opened file is closed
		/// in both cases.
		/// </summary>
		internal void d(String fileName)
		{
			if (certificate == null)
			{
				String message = "A certificate must be specified prior to this operation.";
				throw new iph80bd(272, message);
			}
			nsoftware.core.j2cs.iph80b file = null;
			try
			{
				file = new nsoftware.core.j2cs.iph80b(fileName);
                file.@as(certificate.u());
			}
			catch (iph80bd)
			{
				if (file == null)
				{
					throw new iph80bd(303, "Can't open certificate file.");
				}
				throw new iph80bd(305, "Can't read from certificate file.");
			}
			finally 
			{
				if (file != null)
				{
					file.au();
				}
			}
		}

 
		/// <summary>
		/// Both wrappers call a(subject, serial, selfSigned); this one passes true and b passes
		/// false.
		/// </summary>
		internal void a(String subject, int serialNumber)
		{
			a(subject, serialNumber, true);
		}

		internal void b(String subject, int serialNumber)
		{
			a(subject, serialNumber, false);
		}

		/// <summary>
		/// Builds the certificate fields shared by generation and request signing: the subject, a
		/// serial, the signature algorithm identifier and a validity window. The serial bytes come
		/// from AllocHGlobal, so the caller owns that block; a(subject, serial, selfSigned) frees
		/// it in its finally block.
		/// </summary>
		private unsafe iph80bo CreateCertInfo(iph80e subjectName, long serialNumber)
		{
			iph80bo cryptoapi_pki_cert_info = new iph80bo();
			cryptoapi_pki_cert_info.a = 2;
			cryptoapi_pki_cert_info.k = 0;
			cryptoapi_pki_cert_info.l = null;
			cryptoapi_pki_cert_info.g = subjectName;
			// A zero serial becomes the current tick count cast to int, so only the low 32 bits
			// survive and the value may be negative. It widens back to long, so GetBytes always
			// yields 8 bytes.
			if (serialNumber == 0) serialNumber = (int)DateTime.Now.Ticks;
			byte[] serialBytes = System.BitConverter.GetBytes(serialNumber);
			cryptoapi_pki_cert_info.b.b = Marshal.AllocHGlobal(serialBytes.Length);
			Marshal.Copy(serialBytes, 0, cryptoapi_pki_cert_info.b.b, serialBytes.Length);
			cryptoapi_pki_cert_info.b.a = serialBytes.Length;
			byte[] algorithmOid = iph80dj.d("1.2.840.113549.1.1.5");
			fixed (byte* norm = algorithmOid)
			{
				cryptoapi_pki_cert_info.c.a = norm;
			}
			nsoftware.Sys.Internal.Private.iph80g fileTime;
			fileTime = new nsoftware.Sys.Internal.Private.iph80g();
			nsoftware.Sys.Internal.Private.iph80c systemTime;
			systemTime = new nsoftware.Sys.Internal.Private.iph80c();
            nsoftware.Sys.Internal.Private.iph80e.a(ref systemTime);
            nsoftware.Sys.Internal.Private.iph80e.a(ref systemTime, ref fileTime);
			cryptoapi_pki_cert_info.e = fileTime;
			// The start field takes fileTime as produced from systemTime. For the end field, only
			// the year, month and day of systemTime are replaced, by those of now plus
			// validityDays, and the other fields carry over. With validityDays 365, the end date
			// is 365 days past today's date.
			DateTime datetime = DateTime.Now.AddDays((double)validityDays);
			systemTime.a = (short)(datetime.Year);
			systemTime.b = (short)(datetime.Month);
			systemTime.d = (short)(datetime.Day);
            nsoftware.Sys.Internal.Private.iph80e.a(ref systemTime, ref fileTime);
			cryptoapi_pki_cert_info.f = fileTime;
			return cryptoapi_pki_cert_info;
		}

		/// <summary>
		/// Makes a key in a new container named by the current tick count, sized by keyLength, and
		/// builds the certificate info around its exported public key. The info is then either
		/// signed with that same key, with the subject used as issuer, or passed to a(iph80bo). The
		/// encoding is added to the current store, its context gets the container and provider
		/// names as the key-provider property, and certificate is set to it.
		/// </summary>
		internal unsafe void a(String subject, int serialNumber, bool selfSigned)
		{
			iph80a4* element = null;
			iph80l subjectName = new iph80l();
			iph80i provider = new iph80i();
			int keySpec = 1;
			iph80bo cryptoapi_pki_cert_info = new iph80bo();
			bool flag;
			try
			{
				String containerName = "" + DateTime.Now.Ticks;
				provider.a(providerName, containerName, 8);
				provider.a(keySpec, (uint)keyLength);
				subjectName.a(subject);
				cryptoapi_pki_cert_info = CreateCertInfo(subjectName.a(), serialNumber);
				// The 3000-char array serves as raw memory for the exported public key structure,
				// which is copied into the info while the array is still pinned.
				char[] keyInfoBuffer = new char[3000];
				fixed (char* pc = keyInfoBuffer)
				{
					iph80bx* publicKeyInfo = (iph80bx*) pc;
					int keyInfoSize = keyInfoBuffer.Length;
                    flag = iph80aj.CryptExportPublicKeyInfo(provider.c(), keySpec, 65537, publicKeyInfo,
                        ref keyInfoSize);
					if (!flag)
					{
						throw new iph80bd(283, "Can't export public key.");
					}
					cryptoapi_pki_cert_info.h = *publicKeyInfo;
				}
				// The signed encoding has to fit in 3000 bytes; encodedSize is passed by ref to
				// the signing call.
				int encodedSize = 3000;
				byte[] encoded = new byte[encodedSize];
				if (selfSigned)
				{
					cryptoapi_pki_cert_info.d = subjectName.a();
                    fixed (byte* array = encoded)
                    {
                        flag = iph80aj.CryptSignAndEncodeCertificate(provider.c(), keySpec, 1, 2, &cryptoapi_pki_cert_info, &cryptoapi_pki_cert_info.c,
                            IntPtr.Zero, array, ref encodedSize);
						if (!flag)
						{
							String message = "The certificate could not be encoded.";
							throw new iph80bd(283, message);
						}
					}
				}
				else
				{
					encoded = a(cryptoapi_pki_cert_info);
				}
				// element receives the context from the store call; the finally block releases it
				// on every exit.
				store.a(encoded, 3, ref element);
                iph80n keyProviderInfo = new iph80n();
                fixed (char* pc1 = iph80dj.a(containerName))
                {
                    keyProviderInfo.a = pc1;
                    fixed (char* pc2 = iph80dj.a(providerName))
                    {
                        keyProviderInfo.b = pc2;
                        keyProviderInfo.c = 1;
                        keyProviderInfo.g = (uint)keySpec;
                        // A store location of 1 puts flag 32 in the property; any other location
                        // passes 0.
                        keyProviderInfo.d = (uint)(storeLocation == 1 ? 32 : 0);
                        flag = iph80aj.CertSetCertificateContextProperty(element, 2, 0, &keyProviderInfo);
                        if (!flag)
                        {
                            throw new iph80bd(282, "Can't set key provider info.");
                        }
                    }
                }
                certificate = new iph80f(store, element);
            }
			finally
			{
				// Cleanup runs on success and on failure: the context reference is released, and
				// the serial block from CreateCertInfo is freed if it was allocated.
				if (element != null) iph80aj.CertFreeCertificateContext(element);
				if (cryptoapi_pki_cert_info.b.b != System.IntPtr.Zero)
				{
					Marshal.FreeHGlobal(cryptoapi_pki_cert_info.b.b);
				}
			}
		}

		/// <summary>
		/// Requires a current certificate and raises error 272 without one. It calls the
		/// certificate's y() and then clears it through a(iph80f), which leaves certificateData as
		/// it was.
		/// </summary>
		internal void c()
		{
			if (certificate == null)
			{
				String message = "A certificate must be specified prior to this operation.";
				throw new iph80bd(272, message);
			}
			certificate.y();
			a((iph80f)null);
        }

		/// <summary>
		/// Locations 2 and 3 are rejected with error 282 before anything is opened. The store is
		/// then rebuilt from the current location, name and password, so the import goes into the
		/// store those settings name.
		/// </summary>
		internal unsafe void a(String fileName, String password, String subject)
		{
			if (2 == h() || 3 == h())
			{
				String message;
				message = "Cannot import certificates into a PFX store.";
				throw new iph80bd(282, message);
			}
			store = new iph80cs(storeLocation, storeName, storePassword, base.t);
			iph80f imported;
            imported = new iph80f(2, fileName, password, subject);
            store.a((iph80a4*)(*(IntPtr*)imported.j()), 3);
        }

		/// <summary>
		/// Places the current certificate alone in a store opened with CertOpenStore, exports that
		/// store protected by password into a 3000-byte buffer, and writes pfxBlob.a bytes of it to
		/// fileName. Errors 144, 282 and 288 cover a missing certificate, the add and the export.
		/// Open and write failures keep the inner error code but use a fixed message.
		/// </summary>
		internal unsafe void b(String fileName, String password)
		{
			if (certificate == null)
			{
				String message;
				message = "No certificate selected.  Please select a certificate first.";
				throw new iph80bd(144, message);
			}
			iph80a4* cryptoapi_cert_context = null;
			IntPtr hcertstore = iph80aj.CertOpenStore(2, 0, System.IntPtr.Zero, 0, null);
			bool flag;
			flag = iph80aj.CertAddCertificateContextToStore(hcertstore, (iph80a4*)(*(IntPtr*)certificate.j()), 3,
                &cryptoapi_cert_context);
			if (!flag)
			{
				throw new iph80bd(282, "Can't add certificate to store.");
			}
			nsoftware.core.j2cs.iph80b file = null;
			try
			{
				iph80e pfxBlob;
				pfxBlob = new iph80e();
				byte[] pfxData;
				pfxData = new byte[3000];
				// pfxBlob.a starts as the buffer capacity and is later used as the count of bytes
				// written to the file.
				pfxBlob.a = pfxData.Length;
                fixed (byte* pbyte = pfxData)
                {
                    pfxBlob.b = (IntPtr)pbyte;
                    flag = iph80aj.PFXExportCertStore(hcertstore, &pfxBlob, password, 4);
                    if (!flag) throw new iph80bd(288,
                        "Can't export certificate.");
                }
				try
				{
					file = new nsoftware.core.j2cs.iph80b(fileName);
				}
				catch (iph80bd openException)
				{
					throw new iph80bd(openException.b(), "Can't open certificate file.");
				}
				try
				{
					file.at(pfxData, 0, pfxBlob.a);
				}
				catch (iph80bd writeException)
				{
					throw new iph80bd(writeException.b(), "Can't write to certificate file.");
				}
			}
			finally 
			{
				if (file != null) file.au();
				if (hcertstore != System.IntPtr.Zero)
				{
					iph80aj.CertCloseStore(hcertstore, 0);
				}
			}
		}

		/// <summary>
		/// Opens containerName with flag 0 and, if that fails, retries with flag 8; if both fail,
		/// error 221 carries the system error text. Both handles are released in finally when they
		/// are non-zero.
		/// </summary>
		internal void e(String containerName)
		{
			IntPtr providerHandle = System.IntPtr.Zero;
			IntPtr keyHandle = System.IntPtr.Zero;
            bool flag;
			try
			{
                flag = iph80aj.a(ref providerHandle, containerName, providerName, 1, 0);
				if (!flag)
				{
                    flag = iph80aj.a(ref providerHandle, containerName, providerName, 1, 8);
					if (!flag)
					{
						String message = System.String.Format(
                            "Could not create new keyset: {0}",
                            (nsoftware.Sys.Internal.Private.iph80d.a()));
						throw new iph80bd(221, message);
					}
				}
                // flag is the negation of the lookup, so it is a successful lookup of an existing
                // key of keyType that raises the error.
                flag = !iph80aj.a(providerHandle, keyType,
                    ref keyHandle);
				if (!flag)
				{
					String message = "Could not generate key: a key with that name already exists.";
					throw new iph80bd(221, message);
				}
                // The flags pack newKeyLength into the upper 16 bits and set bit 0; the default of
                // 1024 gives 0x04000001.
                flag = iph80aj.a(providerHandle, keyType, (uint)(newKeyLength << 16 | 1),
                    ref keyHandle);
				if (!flag)
				{
					String error = nsoftware.Sys.Internal.Private.iph80d.a();
					throw new iph80bd(222, "Could not generate key: " + error);
				}
			}
			finally 
			{
                flag = providerHandle != System.IntPtr.Zero;
				if (flag)
				{
					iph80aj.a(providerHandle, 0);
				}
                flag = keyHandle != System.IntPtr.Zero;
				if (flag)
				{
					iph80aj.a(keyHandle);
				}
			}
		}

		/// <summary>
		/// Uses the same open call with flag 16 and reports failure as error 221; any handle
		/// returned is released.
		/// </summary>
		internal void c(String containerName)
		{
			IntPtr providerHandle = System.IntPtr.Zero;
			try
			{
                bool flag;
                flag = iph80aj.a(ref providerHandle, containerName, providerName, 1, 16);
				if (!flag)
				{
					throw new iph80bd(221, "Could not delete keyset.");
				}
			}
			finally 
			{
				if (providerHandle != System.IntPtr.Zero)
				{
					iph80aj.a(providerHandle, 0);
				}
			}
		}

        /// <summary>
        /// Opens the container and, if that or selecting keyType throws, creates the keyset with
        /// e() and retries once; a second failure propagates. The subject and the public key,
        /// exported through a 1000-char pinned buffer, go into a request structure. That structure
        /// is signed with the container key and wrapped by iph80dj.c under the label NEW
        /// CERTIFICATE REQUEST.
        /// </summary>
        internal unsafe string a(string subject, string containerName)
        {
            var request = new iph80af();
            var subjectName = new iph80l();
            var provider = new iph80i();
            try
            {
                provider.a(providerName, containerName);
                provider.b(keyType);
            }
            catch
            {
                e(containerName);
                provider.a(providerName, containerName);
                provider.b(keyType);
            }
            subjectName.a(subject);
            var cryptoapi_pki_cert_info = new iph80as();
            cryptoapi_pki_cert_info.b = subjectName.a();
            cryptoapi_pki_cert_info.d = 0;
            cryptoapi_pki_cert_info.e = null;
            cryptoapi_pki_cert_info.a = 0;
            var size = 1000;
            char[] keyInfoBuffer = new char[size];
            bool flag;
            fixed (char* c1 = keyInfoBuffer)
            {
                var publicKeyInfo = (iph80bx*) c1;
                flag = iph80aj.CryptExportPublicKeyInfo(provider.c(),
                    keyType, 65537,
                    publicKeyInfo, ref size);
                if (!flag)
                {
                    throw new iph80bd(283, "Can't export public key.");
                }
                cryptoapi_pki_cert_info.c = *publicKeyInfo;
            }

            var emptyParameters = new iph80e();
            var signatureAlgorithm = new iph80ar();
            // Unlike CreateCertInfo, this path gives the algorithm identifier an explicit empty
            // parameters blob.
            var encodedKeyUid = iph80dj.d("1.2.840.113549.1.1.5");
            fixed (byte* norm1 = encodedKeyUid)
                signatureAlgorithm.a = norm1;

            signatureAlgorithm.b = emptyParameters;

            size = 2000;
            byte[] encoded;
            encoded = new byte[size];
            fixed (byte* pbyte = encoded)
            {
                flag = iph80aj.CryptSignAndEncodeCertificate(provider.c(), keyType,
                    65537,
                    4,
                    &cryptoapi_pki_cert_info,
                    &signatureAlgorithm,
                    IntPtr.Zero, pbyte, ref size);
                string message;
                if (!flag)
                {
                    message = "Cannot create certificate signing request.";
                    throw new iph80bd(285, message);
                }
            }

            // After signing, size holds the encoded length, so only that prefix of the 2000-byte
            // buffer is kept.
            encoded = iph80dj.g(encoded, 0, size);
            request.d(iph80dj.c(encoded, "NEW CERTIFICATE REQUEST"));
            return iph80dj.b(request.c());
        }

        /// <summary>
        /// Signs a request. It strips the NEW CERTIFICATE REQUEST wrapping, decodes the rest into a
        /// 2048-byte buffer and reads the start of that buffer as the request structure. The
        /// subject and public key are placed in fresh info from CreateCertInfo, so validity follows
        /// validityDays and a zero serial is replaced. The result is encoded by a(iph80bo) and
        /// wrapped as CERTIFICATE.
        /// </summary>
        internal unsafe string a(byte[] data, long serialNumber)
        {
            var requestData = iph80dj.b(data, "NEW CERTIFICATE REQUEST");
            var size = 2048;
            var decoded = new byte[size];
            if (!iph80aj.CryptDecodeObject(65537, 4, requestData, decoded.Length, 0,
                decoded, ref size))
            {
                throw new nsoftware.Sys.Internal.Private.iph80b();
            }
            iph80as cryptoapi_pki_cert_info;
            fixed (byte* pbyte = decoded)
            {
                cryptoapi_pki_cert_info = *(iph80as*) pbyte;
            }
            var cryptoapi_pki_cert_info1 = CreateCertInfo(cryptoapi_pki_cert_info.b, serialNumber);
            cryptoapi_pki_cert_info1.h = cryptoapi_pki_cert_info.c;
            var encoded = a(cryptoapi_pki_cert_info1);
            var pem = iph80dj.c(encoded, "CERTIFICATE");
            return iph80dj.b(pem);
        }

        /// <summary>
        /// Adds a CERTIFICATE-wrapped certificate to the current store and ties it to containerName
        /// with key spec 1, as generation does but without the location-dependent flag. The
        /// provider is opened on the container before anything is added.
        /// </summary>
        internal unsafe void a(byte[] data, String containerName)
        {
            iph80a4* element = null;
            var keySpec = 1;
            var provider = new iph80i();
            try
            {
                provider.a(providerName, containerName);
                var certificateData = iph80dj.b(data, "CERTIFICATE");
                store.a(certificateData, 3, ref element);
                var keyProviderInfo = new iph80n();
                fixed (char* pc1 = iph80dj.a(containerName))
                {
                    fixed (char* pc2 = iph80dj.a(providerName))
                    {
                        keyProviderInfo.a = pc1;
                        keyProviderInfo.b = pc2;
                        keyProviderInfo.c = 1;
                        keyProviderInfo.g = (uint)keySpec;
                        bool flag;
                        flag = iph80aj.CertSetCertificateContextProperty(element, 2, 0, &keyProviderInfo);
                        if (!flag)
                        {
                            throw new iph80bd(282, "Can't set key provider info.");
                        }
                    }
                }
                certificate = new iph80f(store, element);
            }
            finally
            {
                var flag = element != null;
                if (flag)
                    iph80aj.CertFreeCertificateContext(element);
            }
        }

        /// <summary>
        /// Lists the key containers of providerName. Each name found opens its own container with
        /// flag 0, and key specs 1 and 2 are reported when container.a(spec) is true. A container
        /// that throws is reported with spec 0, an empty algorithm and 0 bits.
        /// </summary>
        internal string v()
        {
            uint contextFlags = 0xF0000000;
            uint enumFlags = 1;
            byte[] nameBuffer = new byte[1000];
            int nameLength = nameBuffer.Length - 1;
            output = new System.IO.StringWriter();
            iph80i enumerator = new iph80i();
            enumerator.a(providerName, null, contextFlags);
            string containerName = "";
            // Only the first call passes 1 in enumFlags. nameLength is passed by ref, so it is
            // reset to the capacity minus one before the next call.
            while (iph80aj.b(enumerator.c(), 2, nameBuffer, ref nameLength, enumFlags))
            {
                b1();
                enumFlags = 0;
                containerName = ReadName(nameBuffer);
                iph80i container = new iph80i();
                try
                {
                    container.a(providerName, containerName, 0);
                    if (container.a(1)) a(container, 1, containerName);
                    if (container.a(2)) a(container, 2, containerName);
                }
                catch
                {
                    a(containerName, 0, "", 0);
                }
                nameLength = nameBuffer.Length - 1;
            }
            return output.ToString();
        }

        /// <summary>
        /// Decodes the bytes that come before the position iph80af.b finds for a one-byte zero
        /// pattern.
        /// </summary>
        private string ReadName(byte[] buffer)
        {
            byte[] terminator = new byte[1];
            int length = iph80af.b(buffer, terminator);
            return iph80dj.c(buffer, 0, length);
        }

        /// <summary>
        /// Reports nothing when container.e() is zero. Parameter 7 fills buffer with a value that
        /// is looked up as OID info in group 3. Parameter 9 is read as a bit count from the first
        /// four bytes. A failed query leaves the algorithm empty or the bits at 0, and the entry is
        /// reported either way.
        /// </summary>
        internal unsafe void a(iph80i container, int keySpec, string containerName)
        {
            if (container.e() != System.IntPtr.Zero)
            {
                int bits = 0;
                byte[] buffer = new byte[1000];
                int size = buffer.Length;
                string algorithm = "";
                if (iph80aj.a(container.e(), 7, buffer, ref size, 0))
                {
                    iph80by* oidInfo = iph80aj.CryptFindOIDInfo(3, buffer, 0);
                    if (oidInfo != null)
                    {
                        algorithm = iph80br.a(new string((*oidInfo).b));
                    }
                }
                if (iph80aj.a(container.e(), 9, buffer, ref size, 0))
                {
                    bits = System.BitConverter.ToInt32(buffer, 0);
                }
                a(containerName, keySpec, algorithm, bits);
            }
        }

        internal void j()
        {
            Reset();
        }

        /// <summary>
        /// Restores the defaults. keyExponent becomes 65537, although its initializer is 1, the
        /// certificate is cleared through a(iph80f), and a new serial text made from the current
        /// tick count is stored through b(string).
        /// </summary>
        private void Reset()
        {
            modeSetting = iph80q.ho;
            keyExponent = 65537;
            a((iph80f)null);
            storeLocation = 0;
            storeName = iph80dj.d("MY");
            storePassword = iph80q.ho;
            subjectSetting = iph80q.ho;
            nameSetting = iph80q.ho;
            newKeyLength = 1024;
            issuerSetting = iph80q.ho;
            extraSetting = iph80q.ho;
            b("" + System.DateTime.Now.Ticks);
            optionSetting = iph80q.ho;
            intSetting = 0;
        }

        /// <summary>
        /// Enumerates system stores with flag 0x10000, and each name reaches g through
        /// OnSystemStore; i differs only in passing 0x20000. On failure, b1() is called before
        /// error 279 is raised with the system error text.
        /// </summary>
        internal string t()
        {
            output = new System.IO.StringWriter();
            if (!iph80aj.CertEnumSystemStore(0x10000, System.IntPtr.Zero, System.IntPtr.Zero, storeCallback))
            {
                b1();
                String message = System.String.Format(
                    "Error enumerating certificate stores: {0}",
                    nsoftware.Sys.Internal.Private.iph80d.a());
                throw new iph80bd(279, message);
            }
            return output.ToString();
        }

        internal string i()
        {
            output = new System.IO.StringWriter();
            if (!iph80aj.CertEnumSystemStore(0x20000, System.IntPtr.Zero, System.IntPtr.Zero, storeCallback))
            {
                b1();
                String message = System.String.Format(
                    "Error enumerating certificate stores: {0}",
                    nsoftware.Sys.Internal.Private.iph80d.a());
                throw new iph80bd(279, message);
            }
            return output.ToString();
        }

        /// <summary>
        /// Walks every certificate in the store rebuilt from the current settings, passing the
        /// previous context back each time until null comes back. Subject and issuer names share
        /// one 1001-char buffer, and a non-zero size for property 6 is reported as the private key
        /// flag. certificate points at each certificate while it is reported, and the saved value
        /// is restored in finally even if a step throws.
        /// </summary>
        internal unsafe string l()
        {
            ((iph80q)this).a(null);
            iph80a4* cryptoapi_cert_context = null;
            iph80a4* previousContext = null;
            output = new System.IO.StringWriter();
            string serial;
            var savedCertificate = certificate;
            try
            {
                certificate = null;
                store = new iph80cs(storeLocation, storeName, storePassword, base.t);
                var encodingType = 65537;

                while (true)
                {
                    b1();
                    cryptoapi_cert_context = store.a(encodingType, 0,
                        previousContext);
                    previousContext = cryptoapi_cert_context;
                    if (cryptoapi_cert_context == null)
                    {
                        break;
                    }
                    iph80bo* cryptoapi_pki_cert_info = (*cryptoapi_cert_context).d;

                    var subject = "";
                    var issuer = "";
                    b1();
                    var nameBuffer = new char[1001];
                    fixed (char* namePtr = nameBuffer)
                    {
                        if (iph80aj.CertNameToStr((*cryptoapi_cert_context).a, ref (*cryptoapi_pki_cert_info).g,
                            0x20000003, namePtr, nameBuffer.Length) != 0)
                        {
                            subject = new string(namePtr);
                        }
                        if (iph80aj.CertNameToStr((*cryptoapi_cert_context).a, ref (*cryptoapi_pki_cert_info).d,
                            0x20000003, namePtr, nameBuffer.Length) != 0)
                        {
                            issuer = new string(namePtr);
                        }
                    }
                    serial = BytesToText((byte*)(*cryptoapi_pki_cert_info).b.b.ToPointer(),
                        (*cryptoapi_pki_cert_info).b.a);

                    // Only the property size is queried, with a null data pointer; pvData stays 0
                    // unless the call reports a size.
                    var pvData = 0;
                    iph80aj.CertGetCertificateContextProperty(
                        cryptoapi_cert_context, 6,
                        System.IntPtr.Zero,
                        ref pvData);

                    var numArray = nsoftware.Sys.Internal.Private.iph80d.a((IntPtr)(*cryptoapi_cert_context).b,
                        (int)(*cryptoapi_cert_context).c);
                    numArray = iph80dj.c(numArray, "CERTIFICATE");
                    certificate = new iph80f(store, cryptoapi_cert_context);
                    a(numArray, subject, issuer, serial, pvData > 0);
                }
            }
            finally
            {
                certificate = savedCertificate;
            }
            return output.ToString();
        }

        private bool OnSystemStore(
            IntPtr storeNamePtr,
            uint flags,
            IntPtr storeInfo,
            IntPtr reserved,
            IntPtr argument)
        {
            // Returns false, which stops the enumeration, once base.r is non-null.
            g(Marshal.PtrToStringUni(storeNamePtr));
            return base.r == null;
        }

		
		internal virtual void a(byte[] data, string subj, string issuer,
			string serial, int first, int second)
		{
			// The listener is notified before the line is written to output.
			if (listener != null)
			{
				listener.a(data, subj, issuer, serial, first, second);
			}
			output.WriteLine("{0}\t{1}\t{2}\t{3:x}\t{4:x}", subj,
				issuer, serial, first, second);
		}

		internal virtual void a(byte[] data, String subject, String issuer,
			String serial, bool hasPrivateKey)
		{
			if (listener != null)
			{
				listener.a(data, subject, issuer, serial, hasPrivateKey);
			}
			// hasPrivateKey prints as True or False.
			output.WriteLine("{0}\t{1}\t{2}\t{3}", subject, issuer,
				serial, hasPrivateKey);
		}

		internal virtual void a(String containerName, int keySpec, String algorithm, int bits)
		{
			if (listener != null)
			{
				listener.a(containerName, keySpec, algorithm, bits);
			}
			output.WriteLine("{0}\t{1}\t{2}\t{3}", containerName, keySpec,
				algorithm, bits);
		}

		/// <summary>
		/// Forwards code and message to the listener only; nothing is written to output.
		/// </summary>
		public override void aq(int code, String message)
		{
			if (listener != null)
			{
				listener.a(code, message);
			}
		}

		internal virtual void g(String storeText)
		{
			if (listener != null)
			{
				listener.a(storeText);
			}
			// Store names are written to output one per line.
			output.WriteLine(storeText);
		}
	}
}

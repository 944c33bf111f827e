/*
 * Opens a certificate source chosen by a numeric type and exposes its certificates through Windows
 * CryptoAPI calls. Types 0 and 1 open an existing system store, types 2 and 3 import PFX data into
 * a handle in hz, types 6 to 9 parse text blocks into a single certificate context and a private
 * key blob, and type 10 checks an SSH public key. The loader a(int, byte[], String, bool) always
 * calls b() first, so any earlier handle, context and key are released before new ones are loaded.
 * The find, add, enumerate and delete methods all work on hz, and enumeration falls back to
 * certContext when no handle is open.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace nsoftware.core
{
    internal class iph80cs : iph80g
    {
        /// <summary>
        /// Single certificate parsed from key data (types 6 to 9); b() frees it, so the pointer
        /// handed out by g() is invalid after b() or a reload.
        /// </summary>
        private unsafe iph80a4* certContext;
        private byte[] privateKeyBlob;
        private byte[] publicKeyBlob;
        /// <summary>
        /// Store handle from types 0 to 3; it stays IntPtr.Zero for the key-data types, and the
        /// find methods test for that.
        /// </summary>
        protected IntPtr hz;
        
        /// <summary>
        /// Set only for PFX imports; it makes b() delete each certificate before the handle is
        /// closed.
        /// </summary>
        private bool isMemoryStore;

        protected internal String ia = iph80q.ho;
        protected internal String ib = iph80q.ho;

        private int storeType;
        private byte[] storeBytes;
        private String storeName;

        /// <summary>
        /// Clears the fields, then loads the source with readOnly false; Store reaches the loader
        /// as its password argument.
        /// </summary>
        public unsafe iph80cs(int StoreType, byte[] StoreBytes, String Store, Object Parent)
            : base(Parent)
        {
            certContext = null;
            privateKeyBlob = null;
            hz = IntPtr.Zero;
            storeType = 0;
            storeBytes = iph80q.b;
            storeName = iph80q.ho;
            isMemoryStore = false;
            this.a(StoreType, StoreBytes, Store, false);
        }

        /// <summary>
        /// Releases the store, context and key before the base class disposes.
        /// </summary>
        public override void bp(Boolean disposing)
        {
            this.b();
            base.bp(disposing);
        }

        public int d()
        {
            return storeType;
        }

        public byte[] f()
        {
            return storeBytes;
        }

        /// <summary>
        /// Returns the third argument of the last load, or iph80q.ho when that argument was null.
        /// </summary>
        public String c()
        {
            return (storeName != null) ? storeName : iph80q.ho;
        }

        public unsafe iph80a4* g()
        {
            return certContext;
        }

        public byte[] a()
        {
            return privateKeyBlob;
        }

        /// <summary>
        /// For types 6 and 8 the input is first passed through iph80g.a and the text is rebuilt
        /// from the result. Regex groups 2, 5 and 6 give the block kind, key kind and body, and
        /// group 4 is passed on as the header. When several blocks of one kind appear, the field
        /// keeps the last one. When nothing matches, types 8 and 9 treat the whole input as one
        /// certificate and types 6 and 7 throw error 271.
        /// </summary>
        private unsafe void LoadKeyData(int type, byte[] data, String password)
        {
            String blockType;
            
            String text = iph80dj.b(data);

            if (type == 6 || type == 8)
            {
                data = iph80g.a(text);
                text = iph80dj.b(data);
            }

            MatchCollection matches = Regex.Matches(text, iph80g.c, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            if (matches.Count > 0)
            {
                foreach (Match match in matches)
                {
                    blockType = match.Groups[2].Value;
                    String header = match.Groups[4].Value;
                    String keyKind = match.Groups[5].Value;
                    String body = match.Groups[6].Value;

                    if (iph80dj.b(blockType, "CERTIFICATE"))
                    {
                        certContext = iph80g.a(ToDer(iph80dj.d(body)));
                    }
                    else
                    {
                        if (iph80dj.b(keyKind, "PRIVATE"))
                        {
                            //part of a key pair
                            privateKeyBlob = ReadPrivateKey(body, password, header, ia);
                        }
                        else
                        {
                            if (iph80dj.b(keyKind, "PUBLIC"))
                            {
                            } //part of a key pair
                        }
                    }
                }
            }
            else
            {
                if (type == 8 || type == 9)
                {
                    certContext = iph80g.a(ToDer(data));
                }
                else
                {
                    String message = "Cannot open certificate store: could not read store data.";
                    throw new iph80bd(271, message);
                }
            }

        }

        /// <summary>
        /// Returns the input unchanged when iph80dj.c accepts it; otherwise it returns the result
        /// of iph80dj.b(1, data).
        /// </summary>
        private static byte[] ToDer(byte[] data)
        {
            if (!iph80dj.c(data))
            {
                data = iph80dj.b(1, data);
            }

            return data;
        }

        /// <summary>
        /// The header-line regex leaves headerEnd at the end of the last header match, and the body
        /// starts after that point; with no headers the whole text is the body. A DEK-Info value is
        /// split on commas into the cipher name and the IV text. SSH2 ENCRYPTED data must start
        /// with a fixed magic value, then give the cipher name and the payload. Other data is
        /// decrypted only when DEK-Info supplied a cipher, then parsed as RSA when the header says
        /// RSA and as DSA otherwise.
        /// </summary>
        private static byte[] ReadPrivateKey(String keyText, String password, String header, String keyName)
        {
            byte[] iv = null; 
            String algorithm = null; 
            byte[] result = null;
            Int32 headerEnd = 0;

            MatchCollection headerMatches = Regex.Matches(keyText, iph80g.d, RegexOptions.IgnoreCase | RegexOptions.Multiline);

            foreach (Match headerMatch in headerMatches)
            {
                headerEnd = headerMatch.Index + headerMatch.Length;
                String headerName = headerMatch.Groups[1].Value;
                String headerValue = headerMatch.Groups[2].Value;

                if (iph80dj.b(headerName, "DEK-Info"))
                {
                    String[] dekInfo = iph80dj.c(headerValue, ",");
                    algorithm = dekInfo[0];
                    iv = iph80dj.b(8, iph80dj.d(dekInfo[1]));
                }
            }

            keyText = iph80dj.a(keyText, headerEnd).Trim();

            byte[] keyData = ToDer(iph80dj.d(keyText));

            if (iph80dj.b(header, "SSH2 ENCRYPTED"))
            {
                iph80d reader = new iph80d(keyData);
                keyData = null;

                // The first value read must equal this magic number, or the data is refused before
                // any decryption.
                if (reader.f() != 1064303083)
                {
                    String message = "Cannot open certificate store: invalid header in \"" + header + "\" data.";
                    throw new iph80bd(271, message);
                }

                Int32 totalLength = reader.f();
                String keyType = reader.b();
                algorithm = reader.b();
                keyData = reader.g();

                // In SSH2 data the cipher name comes from inside the payload, and no IV is passed,
                // because this mode uses its own IV.
                keyData = DecryptPrivateKey(keyData, password, algorithm, null, true);

                result = c(keyData, keyName);

                // A wrong password still decrypts without error, so only a parse failure in c()
                // shows it; that is why this case gets the password message.
                if (result == null)
                {
                    String message = "Cannot open certificate store: the password is invalid.";
                    throw new iph80bd(271, message);
                }
            }
            else
            {
                keyData = DecryptPrivateKey(keyData, password, algorithm, iv, false);

                if (iph80dj.b(header, "RSA"))
                {
                    result = d(keyData, keyName);
                }
                else
                {
                    result = a(keyData, keyName);
                }
            }

            // Reached with null only from the non-SSH2 branch, when neither d() nor a() could
            // parse the decrypted bytes.
            if (result == null)
            {
                String message = "Cannot open certificate store: the private key format is unknown.";
                throw new iph80bd(271, message);
            }

            return result;
        }

        /// <summary>
        /// A null cipher name or "none" (both mean no DEK-Info encryption) returns data unchanged.
        /// Only the exact, case-sensitive names DES-EDE3-CBC and 3des-cbc are accepted; they use a
        /// 24-byte key in CBC mode. Padding is off, so the input length must be a whole number of
        /// 8-byte blocks or TransformFinalBlock throws. Any failure during key derivation or
        /// decryption is rethrown as error 271 with the inner message.
        /// </summary>
        private static byte[] DecryptPrivateKey(byte[] data, String password, String algorithm, byte[] iv, bool isSsh2)
        {
            if (algorithm != null && !iph80dj.b(algorithm, "none"))
            {
                System.Security.Cryptography.SymmetricAlgorithm cipher = null;
                byte[] key = null;
                byte[] ssh2Iv = null;

                if (algorithm.Equals("DES-EDE3-CBC") || algorithm.Equals("3des-cbc"))
                {
                    key = new byte[24];

                    if (isSsh2)
                        ssh2Iv = new byte[8];

                    cipher = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
                    iph80b9.a(cipher, System.Security.Cryptography.CipherMode.CBC);
                }
                else
                {
                    String message = "Cannot open certificate store: uknown algorithm identifer \"" + algorithm + "\".";
                    throw new iph80bd(271, message);
                }

                iph80b9.a(cipher, System.Security.Cryptography.PaddingMode.None);

                try
                {
                    iph80z keyDerivation = new iph80z();
                    keyDerivation.b(password);
                    keyDerivation.a(iv);
                    // iph80z derives the 24-byte key from the password and iv; the SSH2 flag is
                    // passed on so the derivation can differ for that mode.
                    keyDerivation.a(0, key, null, isSsh2);

                    System.Security.Cryptography.ICryptoTransform decryptor = cipher.CreateDecryptor(key, (isSsh2 ? ssh2Iv : iv));

                    data = decryptor.TransformFinalBlock(data, 0, data.Length);
                }
                catch (Exception ex)
                {
                    String message = "Cannot open certificate store: could not decrypt data (" + iph80bd.a(ex) +
                                ").";
                    throw new iph80bd(271, message);
                }
            }

            return data;
        }

        /// <summary>
        /// Types 4 and 5 are always refused with error 702. With null data no store is opened, yet
        /// the type, data and password are still recorded. Unknown type numbers load nothing but
        /// are recorded the same way.
        /// </summary>
        internal unsafe void a(int type, byte[] data, String password, bool readOnly)
        {
            this.b();

            if (type == 4 || type == 5)
            {
                String message =
                    "Functionality not available: cannot open certificate store type \"" +
                    type + "\" in Windows.";

                throw new iph80bd(702, message);
            }
            
            if (data != null)
            {
                switch (type)
                {
                    case 0:
                    case 1:
                        Int32 flags = 0;

                        if (type == 0)
                        {
                            flags |= 0x00010000; //cert_system_store_current_user
                        }
                        else
                        {
                            flags |= 0x00020000; //cert_system_store_local_machine
                        }

                        if (readOnly != false)
                        {
                            flags |= 0x00008000; //cert_store_readonly_flag
                        }

                        flags |= 0x00004000; //cert_store_open_existing_flag

                        // The data bytes, converted by iph80dj.b, are passed along with the flags
                        // to open the existing store.
                        hz = iph80br.a(flags, iph80dj.b(data));
                        
                        break;

                    case 2:
                    case 3:
                        // Type 2 input goes through iph80dj.b and iph80g.a first; type 3 bytes go
                        // straight to the ToDer-style check below.
                        byte[] pfxData = data;

                        if (type == 2)
                        {
                            pfxData = iph80g.a(iph80dj.b(data));
                        }

                        if (!iph80dj.c(pfxData))
                        {
                            pfxData = iph80dj.b(1, pfxData);
                        }

                        // The buffer is pinned only for the import call, so iph80br.a must not
                        // keep the pointer after it returns.
                        fixed (byte* pfxPtr = pfxData)
                        {
                            iph80e pfxBlob = new iph80e();
                            pfxBlob.a = pfxData.Length;
                            pfxBlob.b = new System.IntPtr(pfxPtr);

                            hz = iph80br.a(pfxBlob, password);
                            // The handle from a PFX import is a memory store, so b() must empty it
                            // before closing it.
                            isMemoryStore = true;
                        }

                        break;

                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        
                        this.LoadKeyData(type, data, password);

                        break;

                    case 10:
                        publicKeyBlob = b(data, ia);

                        break;
                }
            }

            storeType = type;
            storeBytes = data;
            storeName = password;
        }

        /// <summary>
        /// Returns null without searching when no store handle is open. The search runs in three
        /// passes: first an exact match on the subject encoded as a name, then a string comparison
        /// of each certificate's subject, then a substring search or, for "*", the first
        /// certificate. An empty subject skips the last pass, so when the first two find nothing it
        /// ends in error 272.
        /// </summary>
        public unsafe iph80a4* a(String subject, byte[] certificateBytes)
        {
            if (hz == IntPtr.Zero)
            {
                return null;
            }

            Char[] nameBuffer = new Char[2001];
            nameBuffer[0] = '\0';

            iph80a4* context = null;

            fixed (Char* namePtr = nameBuffer)
            {
                IntPtr nameAddress = new IntPtr(namePtr);

                iph80e nameBlob = new iph80e();
                nameBlob.a = 2000;
                nameBlob.b = nameAddress;

                // CertStrToName encodes the subject into the buffer and updates nameBlob.a to the
                // encoded size, which the exact-name search then uses.
                iph80aj.CertStrToName(65537, subject, 2, IntPtr.Zero, nameAddress, ref nameBlob.a, IntPtr.Zero);

                context = iph80aj.CertFindCertificateInStore(hz, 65537, 0, 131079, new IntPtr(&nameBlob), null);
            }

            if (context == null)
            {
                iph80a4* previous = context;

                // Passing previous lets CryptoAPI free the earlier context as it moves on. A break
                // leaves the matching context in place, and running out of certificates leaves
                // context null for the next pass.
                while ((context = iph80aj.CertFindCertificateInStore(hz, 65537, 0, 0, IntPtr.Zero, previous)) != null)
                {
                    Char[] subjectBuffer = new Char[1001];
                    subjectBuffer[0] = '\0';

                    String subjectName = "";

                    fixed (Char* subjectPtr = subjectBuffer)
                    {
                        subjectName = ((iph80aj.CertNameToStr((*context).a, ref (*(*context).d).g, 0x20000003, subjectPtr, subjectBuffer.Length) == 0)
                                   ? ""
                                   : new String(subjectPtr));

                        // The comparison is ordinal and case-sensitive, so "CN=Test" does not
                        // match a subject shown as "CN=test".
                        if (subject.Equals(subjectName))
                            break;
                    }

                    previous = context;
                }
            }

            if (context == null)
            {
                IntPtr searchText = IntPtr.Zero;

                if (subject.Length > 0 && !subject.Equals("*"))
                {
                    fixed (Char* searchPtr = iph80dj.a(subject))
                    {
                        searchText = new IntPtr(searchPtr);

                        if (context == null)
                        {
                            context = iph80aj.CertFindCertificateInStore(hz, 65537, 0, 0x80007, searchText, null);
                        }
                    }
                }
                else
                {
                    if (subject.Equals("*"))
                    {
                        if (context == null)
                        {
                            // With "*" and no earlier match, this returns the first certificate in
                            // enumeration order.
                            context = iph80aj.CertFindCertificateInStore(hz, 65537, 0, 0, searchText, null);
                        }
                    }
                }
            }

            if (context == null)
            {
                throw new iph80bd(272, "Cannot find specified certificate.");
            }

            return context;
        }

        /// <summary>
        /// Adds an existing context to the open store using the given disposition; a CryptoAPI
        /// failure becomes error 282.
        /// </summary>
        internal unsafe void a(iph80a4* context, int disposition)
        {
            if (!iph80aj.CertAddCertificateContextToStore(hz, context, disposition, null))
            {
                throw new iph80bd(282, "Can't add certificate to store.");
            }
        }

        /// <summary>
        /// The bytes are pinned for the call; on success, context receives the certificate added to
        /// the store.
        /// </summary>
        internal unsafe void a(byte[] encoded, int disposition, ref iph80a4* context)
        {
            fixed (byte* encodedPtr = encoded)
            {
                if (!iph80aj.CertAddEncodedCertificateToStore(hz, 65537, encodedPtr, encoded.Length, disposition, ref context))
                {
                    throw new iph80bd(282, "Can't add certificate to store.");
                }
            }
        }

        /// <summary>
        /// Without a handle this acts as a one-item list. If previous is null and certContext is
        /// set, certContext comes back; on the next call previous equals certContext, so the result
        /// is null. If certContext is null, the first call already returns null.
        /// </summary>
        internal unsafe iph80a4* a(int encodingType, int findType, iph80a4* previous)
        {
            if (hz == IntPtr.Zero)
            {
                if (previous == certContext)
                {
                    return null;
                }
                else
                {
                    return certContext;
                }
            }

            return
                iph80aj.CertFindCertificateInStore(hz, encodingType, 0, findType, IntPtr.Zero, previous);
        }

        /// <summary>
        /// Deletes the certificate from the store through CryptoAPI; a failure becomes error 287.
        /// </summary>
        internal unsafe void a(iph80a4* context)
        {
            if (!iph80aj.CertDeleteCertificateFromStore(context))
            {
                throw new iph80bd(287, "Can't delete certificate.");
            }
        }

        /// <summary>
        /// Releases everything a load created, in order: the parsed certificate, then the
        /// certificates in a memory store, then the handle. The certificates are removed while hz
        /// is still open, because the search needs it. ia, publicKeyBlob and the recorded type,
        /// data and name are not reset here.
        /// </summary>
        protected internal unsafe void b()
        {
            if (certContext != null)
            {
                iph80aj.CertFreeCertificateContext(certContext);
            }

            if (isMemoryStore)
            {
                iph80a4* context = null;
                Int32 encodingType = 65537;

                // The search always starts from null, because deleting a certificate removes it,
                // so the next search returns the next remaining one.
                while ((context = iph80aj.CertFindCertificateInStore(hz, encodingType, 0, 0, IntPtr.Zero, null)) != null)
                {
                    iph80n keyInfo;
                    Int32 keyInfoSize = 512;
                    IntPtr provider = IntPtr.Zero;

                    // When the property read into keyInfo, with a 512-byte size, is present, its
                    // fields go to iph80aj.a with flag 0x10 added before the certificate is
                    // deleted.
                    if (iph80aj.CertGetCertificateContextProperty(context, 2, &keyInfo, ref keyInfoSize))
                        iph80aj.a(ref provider, new String(keyInfo.a), new String(keyInfo.b), keyInfo.c, keyInfo.d | 0x00000010);

                    iph80aj.CertDeleteCertificateFromStore(context);
                }
            }

            if (hz != IntPtr.Zero)
            {
                iph80aj.CertCloseStore(hz, 0);
            }

            hz = IntPtr.Zero;
            isMemoryStore = false;
            certContext = null;
            privateKeyBlob = null;
            ib = iph80q.ho;
        }

        /// <summary>
        /// Elements 1 to 8 follow the PKCS #1 RSAPrivateKey order, with element 0, the version,
        /// skipped. Any parse exception yields null, which ReadPrivateKey reports as an unknown
        /// format.
        /// </summary>
        protected internal static byte[] d(byte[] keyData, String keyName)
        {
            byte[] result; 

            try
            {
                iph80c3 sequence = new iph80c3(keyData);
                sequence.f();
                sequence.a(0);

                iph80c8 modulus = new iph80c8(1, sequence.a(1));
                iph80c8 publicExponent = new iph80c8(1, sequence.a(2));
                iph80c8 privateExponent = new iph80c8(1, sequence.a(3));
                iph80c8 prime1 = new iph80c8(1, sequence.a(4));
                iph80c8 prime2 = new iph80c8(1, sequence.a(5));
                iph80c8 exponent1 = new iph80c8(1, sequence.a(6));
                iph80c8 exponent2 = new iph80c8(1, sequence.a(7));
                iph80c8 coefficient = new iph80c8(1, sequence.a(8));

                result = BuildRsaKeyBlob(modulus, publicExponent, privateExponent, prime1, prime2, exponent1, exponent2, coefficient);
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// The six values are read in stream order and mapped as follows: the third is the modulus,
        /// the first the public exponent, the second the private exponent, the fifth and sixth the
        /// primes and the fourth the coefficient. The two remaining CRT values are computed from
        /// the first value with the fifth and the sixth. Any exception gives null, which the caller
        /// reports as an invalid password.
        /// </summary>
        protected internal static byte[] c(byte[] keyData, String keyName)
        {
            byte[] result; 

            try
            {
                iph80d reader = new iph80d(keyData);
                reader.f();

                iph80c8 first = new iph80c8(1, reader.e());
                iph80c8 second = new iph80c8(1, reader.e());
                iph80c8 third = new iph80c8(1, reader.e());
                iph80c8 fourth = new iph80c8(1, reader.e());
                iph80c8 fifth = new iph80c8(1, reader.e());
                iph80c8 sixth = new iph80c8(1, reader.e());

                iph80c8 firstByFifth = first.d(fifth);
                iph80c8 firstBySixth = first.d(sixth);

                result = BuildRsaKeyBlob(third, first, second, fifth, sixth, firstByFifth, firstBySixth, fourth);
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// For ssh-rsa and ssh-dss the values are read but not kept, and keyData itself is returned
        /// once the reads finish without an exception. Any other key type returns null, and a read
        /// exception becomes error 271.
        /// </summary>
        protected internal static byte[] b(byte[] keyData, String keyName)
        {
            try
            {
                iph80d reader = new iph80d(keyData);
                String keyType = reader.b();

                if (iph80dj.b(keyType, "ssh-rsa"))
                {
                    iph80c8 exponent = new iph80c8(1, reader.g());
                    iph80c8 modulus = new iph80c8(1, reader.g());

                    return keyData;
                }
            
                if (iph80dj.b(keyType, "ssh-dss"))
                {
                    iph80c8 p = new iph80c8(1, reader.g());
                    iph80c8 q = new iph80c8(1, reader.g());
                    iph80c8 g = new iph80c8(1, reader.g());
                    iph80c8 y = new iph80c8(1, reader.g());
                     
                     return keyData;
                }
            } 
            catch (Exception ex)
            {
                 
                 String message = "Cannot open certificate store: " + iph80bd.a(ex);
                 throw new iph80bd(271, message);
            }

            return null;
        }

        /// <summary>
        /// Reads elements 1 to 4 as the DSA values, skipping element 0, and returns keyData
        /// unchanged when they parse, or null on any exception.
        /// </summary>
        protected internal static byte[] a(byte[] keyData, String keyName)
        {
            byte[] result; 

            try
            {
                iph80c3 sequence = new iph80c3(keyData);
                sequence.f();
                sequence.a(0);

                iph80c8 p = new iph80c8(1, sequence.a(1));
                iph80c8 q = new iph80c8(1, sequence.a(2));
                iph80c8 g = new iph80c8(1, sequence.a(3));
                iph80c8 y = new iph80c8(1, sequence.a(4));

                result = keyData;
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }

        private static byte[] BuildRsaKeyBlob(iph80c8 modulus, iph80c8 publicExponent, iph80c8 privateExponent, iph80c8 prime1, iph80c8 prime2, iph80c8 exponent1, iph80c8 exponent2, iph80c8 coefficient)
        {
            // Rounds the first value to a multiple of 512. For 2047, (2047 + 8) / 512 * 512 =
            // 2048, so 256 bytes are given to the modulus and the private exponent and 128 to each
            // of the five half-size fields.
            Int32 bitLength = (modulus.d() + 8) / 512 * 512;

            iph80af blob = new iph80af();
            blob.d(iph80dj.d(""));
            // The "RSA2" tag and the field order below follow the CryptoAPI RSA private key blob,
            // which stores its integers little-endian; that is why each value is reversed.
            blob.d(iph80dj.d("RSA2"));
            blob.d(BitConverter.GetBytes(bitLength));
            blob.d(BitConverter.GetBytes(publicExponent.e()));
            blob.b(ReverseBytes(modulus.f()), 0, bitLength / 8);
            blob.b(ReverseBytes(prime1.f()), 0, bitLength / 16);
            blob.b(ReverseBytes(prime2.f()), 0, bitLength / 16);
            blob.b(ReverseBytes(exponent1.f()), 0, bitLength / 16);
            blob.b(ReverseBytes(exponent2.f()), 0, bitLength / 16);
            blob.b(ReverseBytes(coefficient.f()), 0, bitLength / 16);
            blob.b(ReverseBytes(privateExponent.f()), 0, bitLength / 8);

            return blob.c();
        }

        /// <summary>
        /// Reverses in place, so the array passed in is changed as well as returned.
        /// </summary>
        private static byte[] ReverseBytes(byte[] data)
        {
            Array.Reverse(data, 0, data.Length);
            return data;
        }
    }
}

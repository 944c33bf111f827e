/*
 * Declares the managed view of a native COM email object, which .NET code reaches through a
 * runtime-callable wrapper. The single interface is imported rather than implemented, so every
 * member is an InternalCall stub that the runtime routes into the native object. Strings cross the
 * boundary as BSTRs, untyped data as VARIANTs, and other objects as interface pointers.
 * Early-bound callers go through the vtable, whose layout is fixed by the order in which members
 * are declared. Late-bound callers go through IDispatch, using the DispId on each member. Several
 * members return further IWebEmail2 references or certificate, MIME and string-array interfaces,
 * so one wrapper can lead to others.
 */
namespace CHILKATMHTLib
{
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// The Guid is the interface IID that the runtime passes to QueryInterface when a COM object is
  /// cast to IWebEmail2, so it must match the native interface exactly. ComImport means no managed
  /// class supplies the bodies. A ComImport interface with no InterfaceType attribute is treated as
  /// dual, so IUnknown's three methods and IDispatch's four come first. The first member declared
  /// below therefore sits at vtable slot 7.
  /// </summary>
  [Guid("E656B867-AA2C-4462-A27D-EBE604EC3A48")]
  [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
  [ComImport]
  public interface IWebEmail2
  {
    /// <summary>
    /// The Body getter occupies slot 7, its setter slot 8, and the ReplyTo getter slot 9. Each
    /// accessor and method takes the next slot in declaration order, whatever its DispId.
    /// Inserting, removing or reordering any member shifts every later early-bound call onto the
    /// wrong native function. For BSTR properties, the runtime allocates the string handed to the
    /// setter and frees the one returned by the getter after copying it into a managed string.
    /// </summary>
    [DispId(1)]
    string Body { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(2)]
    string ReplyTo { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(3)]
    string Subject { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(4)]
    string From { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// PreserveSig is not set, so the native HRESULT is hidden. A failing HRESULT surfaces as a
    /// COMException, and the int seen here is the method's retval. Both strings are [In] BSTRs, so
    /// nothing the native side changes in them is copied back.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(5)]
    int AddTo([In] [MarshalAs(UnmanagedType.BStr)] string friendlyName, [In] [MarshalAs(UnmanagedType.BStr)] string emailAddress);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(6)]
    int AddCC([In] [MarshalAs(UnmanagedType.BStr)] string friendlyName, [In] [MarshalAs(UnmanagedType.BStr)] string emailAddress);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(7)]
    int AddBcc([In] [MarshalAs(UnmanagedType.BStr)] string friendlyName, [In] [MarshalAs(UnmanagedType.BStr)] string emailAddress);

    /// <summary>
    /// Void members still return an HRESULT natively, and the runtime turns a failure into an
    /// exception rather than a return value.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(8)]
    void ClearTo();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(9)]
    void ClearCC();

    [DispId(10)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ClearBcc();

    /// <summary>
    /// Read-only properties declare only a getter and take a single vtable slot. Adding a setter
    /// here would move every member declared after it.
    /// </summary>
    [DispId(11)]
    int NumTo { [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] get; }

    [DispId(12)]
    int NumCC { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; }

    [DispId(13)]
    int NumBcc { [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] get; }

    /// <summary>
    /// The index reaches the native object unchanged. This declaration does no bounds check, so the
    /// accepted range and the result for an out-of-range index are decided entirely by the COM
    /// object.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(14)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetTo([In] int index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(15)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetCC([In] int index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(16)]
    string GetBcc([In] int index);

    /// <summary>
    /// Both the field name and the returned value are BSTRs. Any lookup, matching or decoding of
    /// the field happens inside the native object.
    /// </summary>
    [DispId(17)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHeaderField([In] [MarshalAs(UnmanagedType.BStr)] string fieldName);

    [DispId(18)]
    string Header { [MethodImpl(MethodImplOptions.InternalCall), DispId(18)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(19)]
    string Mailer { [MethodImpl(MethodImplOptions.InternalCall), DispId(19)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(19)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// The whole comma-separated list travels as one BSTR, and any splitting into separate
    /// addresses happens on the native side.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(20)]
    int AddMultipleTo([In] [MarshalAs(UnmanagedType.BStr)] string commaSeparatedAddresses);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(21)]
    int AddMultipleCC([In] [MarshalAs(UnmanagedType.BStr)] string commaSeparatedAddresses);

    [DispId(22)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int AddMultipleBcc([In] [MarshalAs(UnmanagedType.BStr)] string commaSeparatedAddresses);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(23)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHeaderFieldValue([In] int index);

    /// <summary>
    /// A count read here reflects the native object at the moment of the call. Adding or dropping
    /// attachments between reading it and indexing with it changes which indexes are meaningful.
    /// </summary>
    [DispId(24)]
    int NumAttachments { [MethodImpl(MethodImplOptions.InternalCall), DispId(24)] get; }

    [DispId(25)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string AddFileAttachment([In] [MarshalAs(UnmanagedType.BStr)] string fileName);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(26)]
    void DropAttachments();

    /// <summary>
    /// A System.DateTime with no MarshalAs travels as an OLE Automation DATE, a double counting
    /// days from a fixed epoch. No time-zone information comes with it.
    /// </summary>
    [DispId(27)]
    System.DateTime EmailDate { [DispId(27), MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(28)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetAttachmentFilename([In] int index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(29)]
    int SetAttachmentFilename([In] int index, [In] [MarshalAs(UnmanagedType.BStr)] string fileName);

    [DispId(30)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int DropSingleAttachment([In] int index);

    /// <summary>
    /// UnmanagedType.Struct on an object return means a VARIANT, and the runtime converts its
    /// content to the matching managed type. For example, a SAFEARRAY of bytes becomes byte[].
    /// Callers must check the runtime type before casting.
    /// </summary>
    [DispId(31)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetAttachmentData([In] int index);

    [DispId(32)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int SaveAttachedFile([In] int index, [In] [MarshalAs(UnmanagedType.BStr)] string directory);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(33)]
    int SaveAllAttachments([In] [MarshalAs(UnmanagedType.BStr)] string directory);

    [DispId(34)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetAttachmentString([In] int index, [In] [MarshalAs(UnmanagedType.BStr)] string charset);

    /// <summary>
    /// mbBytes is packed into a VARIANT from whatever managed object is passed. A byte[] becomes a
    /// SAFEARRAY of bytes, while an object with no VARIANT mapping fails during marshaling before
    /// the native call runs.
    /// </summary>
    [DispId(35)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string QEncodeBytes([In] [MarshalAs(UnmanagedType.Struct)] object mbBytes, [In] [MarshalAs(UnmanagedType.BStr)] string charset);

    [DispId(36)]
    System.DateTime LocalDate { [DispId(36), MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(37)]
    string FromName { [MethodImpl(MethodImplOptions.InternalCall), DispId(37)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(37)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(38)]
    string FromAddress { [MethodImpl(MethodImplOptions.InternalCall), DispId(38)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(38)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    /// <summary>
    /// Pattern and replacement are stored by the native object. NumReplacePatterns,
    /// GetReplacePattern, GetReplaceString and GetReplaceString2 read that same native state, one
    /// by index and one by pattern text.
    /// </summary>
    [DispId(39)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int SetReplacePattern([In] [MarshalAs(UnmanagedType.BStr)] string pattern, [In] [MarshalAs(UnmanagedType.BStr)] string replaceString);

    [DispId(40)]
    int NumReplacePatterns { [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] get; }

    [DispId(41)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetReplacePattern([In] int index);

    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(42)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string GetReplaceString([In] int index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(43)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetReplaceString2([In] [MarshalAs(UnmanagedType.BStr)] string pattern);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(44)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetAttachmentContentID([In] int index);

    [DispId(45)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetAttachmentStringCrLf([In] int index, [In] [MarshalAs(UnmanagedType.BStr)] string srcCharset);

    /// <summary>
    /// The returned BSTR is copied into a managed string and then freed, so later changes to the
    /// email object do not alter a string already returned.
    /// </summary>
    [DispId(46)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetXml();

    [DispId(47)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int SaveXml([In] [MarshalAs(UnmanagedType.BStr)] string fileName);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(48)]
    string GetMime();

    [DispId(49)]
    int NumHeaderFields { [DispId(49), MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(50)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHeaderFieldName([In] int index);

    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(51)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string GetPlainTextBody();

    [DispId(52)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHtmlBody();

    [DispId(53)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetAlternativeContentType([In] int index);

    [DispId(54)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string GetAlternativeBody([In] int index);

    [DispId(55)]
    int NumAlternatives { [DispId(55), MethodImpl(MethodImplOptions.InternalCall)] get; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(56)]
    void AddPlainTextAlternativeBody([In] [MarshalAs(UnmanagedType.BStr)] string Body);

    [DispId(57)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void AddHtmlAlternativeBody([In] [MarshalAs(UnmanagedType.BStr)] string Body);

    /// <summary>
    /// These flags and counts are plain ints on the managed side. Any meaning beyond the number is
    /// assigned by the native object.
    /// </summary>
    [DispId(58)]
    int ReceivedEncrypted { [MethodImpl(MethodImplOptions.InternalCall), DispId(58)] get; }

    [DispId(59)]
    int ReceivedSigned { [DispId(59), MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(60)]
    string SignedBy { [DispId(60), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(61)]
    int SignaturesValid { [MethodImpl(MethodImplOptions.InternalCall), DispId(61)] get; }

    [DispId(62)]
    int Decrypted { [MethodImpl(MethodImplOptions.InternalCall), DispId(62)] get; }

    [DispId(63)]
    string EncryptedBy { [DispId(63), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// [param: In] on an int setter has no extra effect, because value types are already passed by
    /// copy.
    /// </summary>
    [DispId(64)]
    int SendSigned { [DispId(64), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(64), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

    [DispId(65)]
    int SendEncrypted { [DispId(65), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65)] [param: In] set; }

    /// <summary>
    /// The returned BSTR is produced natively from the file name given. The file itself is opened
    /// by the native code in the process's security context, not by managed I/O.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(66)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string AddRelatedFile([In] [MarshalAs(UnmanagedType.BStr)] string fileName);

    [DispId(67)]
    int NumRelatedItems { [MethodImpl(MethodImplOptions.InternalCall), DispId(67)] get; }

    [DispId(68)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int SaveRelatedItem([In] int index, [In] [MarshalAs(UnmanagedType.BStr)] string directory);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(69)]
    void SetHtmlBody([In] [MarshalAs(UnmanagedType.BStr)] string html);

    [DispId(70)]
    string Uidl { [MethodImpl(MethodImplOptions.InternalCall), DispId(70)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(71)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void AddHeaderField([In] [MarshalAs(UnmanagedType.BStr)] string fieldName, [In] [MarshalAs(UnmanagedType.BStr)] string fieldValue);

    [DispId(73)]
    string FileDistList { [MethodImpl(MethodImplOptions.InternalCall), DispId(73)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(73)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(74)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetRelatedContentID([In] int index);

    [DispId(75)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string GetRelatedStringCrLf([In] int index, [In] [MarshalAs(UnmanagedType.BStr)] string srcCharset);

    [DispId(76)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetRelatedFilename([In] int index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(77)]
    string GetRelatedString([In] int index, [In] [MarshalAs(UnmanagedType.BStr)] string srcCharset);

    [DispId(78)]
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    object GetRelatedData([In] int index);

    [DispId(79)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int SetFromXmlText([In] [MarshalAs(UnmanagedType.BStr)] string xmlText);

    /// <summary>
    /// UnmanagedType.Interface yields a COM interface pointer wrapped in a runtime-callable
    /// wrapper. A null pointer from the native side arrives as null. The native reference is held
    /// until the wrapper is released by garbage collection or by Marshal.ReleaseComObject.
    /// </summary>
    [DispId(80)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IChilkatCert GetEncryptCert();

    /// <summary>
    /// The argument must expose IChilkatCert as a COM interface. The runtime passes the native side
    /// an interface pointer, or a null pointer when null is given.
    /// </summary>
    [DispId(81)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetEncryptCert([In] [MarshalAs(UnmanagedType.Interface)] IChilkatCert iCert);

    [DispId(82)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IChilkatCert GetSigningCert();

    [DispId(83)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetSigningCert([In] [MarshalAs(UnmanagedType.Interface)] IChilkatCert iCert);

    [DispId(84)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string LoadTextFileToUnicode([In] [MarshalAs(UnmanagedType.BStr)] string fileName, [In] [MarshalAs(UnmanagedType.BStr)] string srcCharset);

    [DispId(85)]
    string LastErrorHtml { [MethodImpl(MethodImplOptions.InternalCall), DispId(85)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(86)]
    string LastErrorXml { [DispId(86), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [DispId(87)]
    string LastErrorText { [DispId(87), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(88)]
    void AppendToBody([In] [MarshalAs(UnmanagedType.BStr)] string str);

    [DispId(89)]
    int Size { [MethodImpl(MethodImplOptions.InternalCall), DispId(89)] get; }

    [DispId(90)]
    int ReturnReceipt { [MethodImpl(MethodImplOptions.InternalCall), DispId(90)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(90)] [param: In] set; }

    /// <summary>
    /// The result is another IWebEmail2 wrapper, used exactly like this one. Whether it shares any
    /// state with the source object is up to the native code.
    /// </summary>
    [DispId(91)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IWebEmail2 CreateForward();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(92)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IWebEmail2 CreateReply();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(93)]
    int AddFileAttachment2([In] [MarshalAs(UnmanagedType.BStr)] string fileName, [In] [MarshalAs(UnmanagedType.BStr)] string contentType);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(94)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IWebEmail2 Clone();

    /// <summary>
    /// The CSP object crosses as an interface pointer like the certificates above, and its lifetime
    /// follows the same wrapper rules.
    /// </summary>
    [DispId(95)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetCSP([In] [MarshalAs(UnmanagedType.Interface)] IChilkatCSP iCsp);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(96)]
    void ZipAttachments([In] [MarshalAs(UnmanagedType.BStr)] string zipFilename);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(97)]
    int UnzipAttachments();

    /// <summary>
    /// The password crosses as a BSTR. All encryption and decryption work happens inside the native
    /// object and leaves its state changed, with nothing returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(98)]
    void AesEncrypt([In] [MarshalAs(UnmanagedType.BStr)] string password);

    [DispId(99)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void AesDecrypt([In] [MarshalAs(UnmanagedType.BStr)] string password);

    [DispId(100)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int SaveEml([In] [MarshalAs(UnmanagedType.BStr)] string fileName);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(101)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string CreateTempMht([In] [MarshalAs(UnmanagedType.BStr)] string inFilename);

    /// <summary>
    /// Returns a VARIANT rather than a BSTR, so the body bytes keep the encoding named by
    /// convertToCharset instead of being widened to a UTF-16 string. Inspect the runtime type of
    /// the result before casting it.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(102)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetMbHtmlBody([In] [MarshalAs(UnmanagedType.BStr)] string convertToCharset);

    [DispId(103)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IChilkatMime GetMimeObject();

    /// <summary>
    /// The MIME object is read through its interface pointer during the call. Whether the email
    /// keeps a reference to it afterwards is decided natively.
    /// </summary>
    [DispId(104)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetFromMimeObject([In] [MarshalAs(UnmanagedType.Interface)] IChilkatMime iMime);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(105)]
    void SetFromMimeText([In] [MarshalAs(UnmanagedType.BStr)] string mimeText);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(106)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IChilkatCert GetEncryptedByCert();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(107)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IChilkatCert GetSignedByCert();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(108)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetMbPlainTextBody([In] [MarshalAs(UnmanagedType.BStr)] string convertToCharset);

    /// <summary>
    /// data is packed into a VARIANT like mbBytes above. The returned BSTR comes from the native
    /// object and is copied into a managed string.
    /// </summary>
    [DispId(109)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string AddRelatedData([In] [MarshalAs(UnmanagedType.Struct)] object data, [In] [MarshalAs(UnmanagedType.BStr)] string fileName);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(110)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string AddDataAttachment([In] [MarshalAs(UnmanagedType.Struct)] object data, [In] [MarshalAs(UnmanagedType.BStr)] string fileName);

    [DispId(111)]
    int NumAttachedMessages { [DispId(111), MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// Each call returns a fresh runtime-callable wrapper around whatever interface pointer the
    /// native object hands back, so two calls with the same index may yield distinct managed
    /// objects.
    /// </summary>
    [DispId(112)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IWebEmail2 GetAttachedMessage([In] int index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(113)]
    int SaveLastError([In] [MarshalAs(UnmanagedType.BStr)] string fileName);

    [DispId(114)]
    string charset { [DispId(114), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(114)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(115)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string GetAttachmentContentType([In] int index);

    /// <summary>
    /// Body arrives as a VARIANT, and a byte[] passed here becomes a SAFEARRAY of bytes. The
    /// charset BSTR travels separately, and only the native side decides how the two are combined.
    /// </summary>
    [DispId(116)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetMbPlainTextBody([In] [MarshalAs(UnmanagedType.BStr)] string charset, [In] [MarshalAs(UnmanagedType.Struct)] object Body);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(117)]
    void SetMbHtmlBody([In] [MarshalAs(UnmanagedType.BStr)] string charset, [In] [MarshalAs(UnmanagedType.Struct)] object Body);

    [DispId(118)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string QEncodeString([In] [MarshalAs(UnmanagedType.BStr)] string str, [In] [MarshalAs(UnmanagedType.BStr)] string charset);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(119)]
    string BEncodeString([In] [MarshalAs(UnmanagedType.BStr)] string str, [In] [MarshalAs(UnmanagedType.BStr)] string charset);

    [DispId(120)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string BEncodeBytes([In] [MarshalAs(UnmanagedType.Struct)] object mbBytes, [In] [MarshalAs(UnmanagedType.BStr)] string charset);

    /// <summary>
    /// DispIds here are not consecutive. Late-bound calls use only the number given, and
    /// early-bound calls use the slot, so only each number's match with the native type library
    /// matters.
    /// </summary>
    [DispId(122)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetMbHeaderField([In] [MarshalAs(UnmanagedType.BStr)] string fieldName, [In] [MarshalAs(UnmanagedType.BStr)] string charset);

    [DispId(123)]
    string BounceAddress { [MethodImpl(MethodImplOptions.InternalCall), DispId(123)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(123)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(124)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void RemoveHeaderField([In] [MarshalAs(UnmanagedType.BStr)] string fieldName);

    /// <summary>
    /// The int is the method's retval. Native failures throw instead of showing up as a special
    /// value, because PreserveSig is not set.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(125)]
    int GetAttachmentSize([In] int index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(126)]
    int HasPlainTextBody();

    [DispId(127)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int HasHtmlBody();

    [DispId(128)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int IsMultipartReport();

    /// <summary>
    /// The string array comes back as its own COM wrapper, independent of this email's wrapper, and
    /// is released the same way as the certificate wrappers above.
    /// </summary>
    [DispId(129)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    ICkStringArray GetLinkedDomains();

    [DispId(130)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int LoadEml([In] [MarshalAs(UnmanagedType.BStr)] string emlFilename);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(131)]
    int LoadXml([In] [MarshalAs(UnmanagedType.BStr)] string xmlFilename);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(133)]
    void AddStringAttachment([In] [MarshalAs(UnmanagedType.BStr)] string fileName, [In] [MarshalAs(UnmanagedType.BStr)] string strData);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(134)]
    string GetToName([In] int index);

    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(135)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    string GetCcName([In] int index);

    [DispId(136)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetBccName([In] int index);

    [DispId(137)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetToAddr([In] int index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    [DispId(138)]
    string GetCcAddr([In] int index);

    [DispId(139)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetBccAddr([In] int index);

    /// <summary>
    /// This int property has both accessors and so holds two consecutive slots, getter first, as
    /// written.
    /// </summary>
    [DispId(140)]
    int OverwriteExisting { [MethodImpl(MethodImplOptions.InternalCall), DispId(140)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(140)] [param: In] set; }

    [DispId(141)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void DropRelatedItems();

    /// <summary>
    /// Dropping by index is done natively. Indexes passed to the related-item getters after this
    /// call refer to whatever the native list then contains.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(142)]
    void DropRelatedItem([In] int idx);

    [DispId(143)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int LoadXmlString([In] [MarshalAs(UnmanagedType.BStr)] string xmlStr);

    [DispId(144)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void AddStringAttachment2([In] [MarshalAs(UnmanagedType.BStr)] string fileName, [In] [MarshalAs(UnmanagedType.BStr)] string strData, [In] [MarshalAs(UnmanagedType.BStr)] string charset);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(145)]
    int AddRelatedFile2([In] [MarshalAs(UnmanagedType.BStr)] string fileName, [In] [MarshalAs(UnmanagedType.BStr)] string fileNameInHtml);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(146)]
    void AddRelatedData2([In] [MarshalAs(UnmanagedType.Struct)] object data, [In] [MarshalAs(UnmanagedType.BStr)] string fileNameInHtml);

    [DispId(147)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void AddRelatedString2([In] [MarshalAs(UnmanagedType.BStr)] string strData, [In] [MarshalAs(UnmanagedType.BStr)] string charset, [In] [MarshalAs(UnmanagedType.BStr)] string fileNameInHtml);

    /// <summary>
    /// GetImpl is declared last yet carries DispId 132, so it sits in the final vtable slot after
    /// AddRelatedString2. Moving it beside DispId 131 to tidy the numbering would change which
    /// native function every member after its new position calls.
    /// </summary>
    [DispId(132)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    int GetImpl();
  }
}

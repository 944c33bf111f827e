using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    #pragma warning disable 1591

    /// <summary>
    /// The _Application interface represents the primary object in the Microsoft Word object model. All other objects in the Word object model are direct or indirect members of the Application object.
    /// </summary>
    [Guid("00020970-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("Name")]
    [ComImport]
    public interface _Application
    {
        /// <summary>
        /// Returns the name of the application.
        /// </summary>
        [DispId(0)]
        string Name
        {
            // DispId 0 makes Name the default member, matching DefaultMember above; the accessor
            // must carry the same dispatch id as the property or late-bound calls resolve to a
            // different member.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returns a Documents collection that represents all the open documents in Microsoft Word.
        /// </summary>
        [DispId(6)]
        Word.Documents Documents
        {
            // Documents is fetched through dispatch id 6; the id, not the member name or its
            // position, is what Word binds to.
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Closes all open documents and quits the Application object.
        /// </summary>
        /// <param name="SaveChanges">Optional <see cref="T:System.Object" /> parameter</param>
        /// <param name="OriginalFormat">Optional <see cref="T:System.Object" /> parameter</param>
        /// <param name="RouteDocument">Optional <see cref="T:System.Object" /> parameter</param>
        [DispId(1105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Quit([MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object SaveChanges, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object OriginalFormat, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object RouteDocument);
    }

    /// <summary>
    /// The Document interface represents a document in Word.
    /// </summary>
    [Guid("0002096B-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("Name")]
    [ComImport]
    public interface _Document
    {
        /// <summary>
        /// Returns the name of the document.
        /// </summary>
        [DispId(0)]
        string Name
        {
            // Returned as a BSTR; the marshaler converts it to a managed string and frees the
            // native copy.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returns a Bookmarks collection that represents all the bookmarks in the specified selection or range.
        /// </summary>
        [DispId(4)]
        Word.Bookmarks Bookmarks
        {
            // Bookmarks uses dispatch id 4 on the document interface; ids belong to each interface
            // and are not shared across them.
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns a Tables collection that represents all the tables in the specified document.
        /// </summary>
        [DispId(6)]
        Word.Tables Tables
        {
            // Tables is dispatch id 6 on the document, the same number as Documents on the
            // application, which is allowed because each interface has its own id space.
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Closes the specified document.
        /// </summary>
        /// <param name="SaveChanges">Optional <see cref="T:System.Object" /> parameter</param>
        /// <param name="OriginalFormat">Optional <see cref="T:System.Object" /> parameter</param>
        /// <param name="RouteDocument">Optional <see cref="T:System.Object" /> parameter</param>
        [DispId(1105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Close([MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object SaveChanges, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object OriginalFormat, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object RouteDocument);

        /// <summary>
        /// Saves changes to a document with a new name, a new format, or both.
        /// </summary>
        [DispId(376)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SaveAs([MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object FileName, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object FileFormat, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object LockComments, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object Password, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object AddToRecentFiles, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object WritePassword, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object ReadOnlyRecommended, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object EmbedTrueTypeFonts, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object SaveNativePictureFormat, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object SaveFormsData, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object SaveAsAOCELetter, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object Encoding, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object InsertLineBreaks, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object AllowSubstitutions, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object LineEnding, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object AddBiDiMarks);
    }

    /// <summary>
    /// Represents a single table in a document.
    /// </summary>
    [Guid("00020951-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("Range")]
    [ComImport]
    public interface Table
    {
        /// <summary>
        /// Represents a contiguous area in a document. Each Range object is defined by a starting and ending character position. Use the Range method to return a Range object. Nondefault properties and methods of the Range object return a new Range object; they don't modify the existing one.
        /// </summary>
        [DispId(0)]
        Word.Range Range
        {
            // Range is the default member of Table, so late-bound code that reads the table itself
            // gets this range.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns a Rows collection that represents all the rows in the specified document, range, table, or selection. Read-only.
        /// </summary>
        [DispId(101)]
        Word.Rows Rows
        {
            // Rows is dispatch id 101; new rows are added through the Add method of the collection
            // returned here.
            [DispId(101)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Represents a collection of tables in a document. Each Table object represents a table.
    /// </summary>
    [Guid("0002094D-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("Item")]
    [ComImport]
    public interface Tables : IEnumerable
    {
        /// <summary>Returns an enumerator that iterates through a collection.</summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.</returns>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Represents a collection of table rows. Each Row object represents a row in a table.
    /// </summary>
    [Guid("0002094C-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("Item")]
    [ComImport]
    public interface Rows : IEnumerable
    {
        /// <summary>Adds a row to the table and returns a Row object that represents the new row.</summary>
        /// <param name="BeforeRow">Optional <see cref="T:System.Object" /> parameter</param>
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Word.Row Add([MarshalAs(UnmanagedType.Struct)] [Optional] [In] ref object BeforeRow);
    }

    /// <summary>Represents a row in a table.</summary>
    [Guid("00020950-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("Range")]
    [ComImport]
    public interface Row
    {
        /// <summary>
        /// Represents a contiguous area in a document. Each Range object is defined by a starting and ending character position. Use the Range method to return a Range object. Nondefault properties and methods of the Range object return a new Range object; they don't modify the existing one.
        /// </summary>
        [DispId(0)]
        Word.Range Range
        {
            // Range is also the default member of Row, so reading a row without naming a member
            // yields its range.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns a Cells collection that represents all the cells in the specified row.
        /// </summary>
        [DispId(100)]
        Word.Cells Cells
        {
            // Cells is dispatch id 100 on Row, the same number as Add on Rows, which is valid
            // because they are different interfaces.
            [DispId(100)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>Represents a collection of all the Document objects that are currently open in Word. Each Document object represents a document.</summary>
    [Guid("0002096C-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("Item")]
    [ComImport]
    public interface Documents : IEnumerable
    {
        /// <summary>Creates a new document and adds it to the Documents collection.</summary>
        /// <param name="Template">Optional <see cref="T:System.Object" /> parameter</param>
        /// <param name="NewTemplate">Optional <see cref="T:System.Object" /> parameter</param>
        /// <param name="DocumentType">Optional <see cref="T:System.Object" /> parameter</param>
        /// <param name="Visible">Optional <see cref="T:System.Object" /> parameter</param>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Word.Document Add([MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object Template, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object NewTemplate, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object DocumentType, [MarshalAs(UnmanagedType.Struct)] [In] [Optional] ref object Visible);
    }

    /// <summary>
    /// Represents a contiguous area in a document. Each Range object is defined by a starting and ending character position. Use the Range method to return a Range object. Nondefault properties and methods of the Range object return a new Range object; they don't modify the existing one.
    /// </summary>
    [Guid("0002095E-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("Text")]
    [ComImport]
    public interface Range
    {
        /// <summary>Sets or returns the text corresponding to a range of text. The text string includes all spaces, tabs, and hidden and displayed text. Read/write String.</summary>
        [DispId(0)]
        string Text
        {
            // Text is the default member of Range, and getter and setter share dispatch id 0 so
            // late-bound reads and writes reach the same property.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The value is sent in as a BSTR; assigning text replaces everything the range covers.
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            set;
        }
    }
    #pragma warning restore 1591
}

// Stand-in for java.io: Serializable, File, byte streams, readers/writers, print streams and object streams,
// carried by System.IO.
using System;
using System.IO;
using System.Text;

namespace java.io
{
    /// <summary>java.io.Serializable as IKVM shows it: a value holding the object, with the marker interface inside.</summary>
    public struct Serializable
    {
        public object __n419d09ce27d40ccf8a2fb2a7;
        public interface __Interface { }
        public static bool IsInstance(object o) => o is __Interface || o is string || o is Array || o is System.Exception;
        public static Serializable Cast(object o)
        {
            if (o != null && !IsInstance(o)) throw new java.lang.ClassCastException(o.GetType().FullName);
            Serializable s; s.__n419d09ce27d40ccf8a2fb2a7 = o; return s;
        }
        public object ToObject() => __n419d09ce27d40ccf8a2fb2a7;
        public static implicit operator Serializable(string str) { Serializable s; s.__n419d09ce27d40ccf8a2fb2a7 = str; return s; }
    }

    public interface Closeable : java.lang.AutoCloseable { new void close(); }
    public interface Flushable { void flush(); }

    [Serializable]
    public class File : java.lang.Object, Serializable.__Interface, java.lang.Comparable
    {
        public static readonly string separator = Path.DirectorySeparatorChar.ToString();
        public static readonly char separatorChar = Path.DirectorySeparatorChar;
        public static readonly string pathSeparator = Path.PathSeparator.ToString();
        public static readonly char pathSeparatorChar = Path.PathSeparator;
        private readonly string path;

        public File(string pathname) { path = pathname ?? throw new java.lang.NullPointerException(); }
        public File(string parent, string child) { path = parent == null ? child : Path.Combine(parent, child); }
        public File(File parent, string child) { path = parent == null ? child : Path.Combine(parent.path, child); }

        public string getPath() => path;
        public string getName() => Path.GetFileName(path.TrimEnd('/', '\\'));
        public string getParent() { string p = Path.GetDirectoryName(path.TrimEnd('/', '\\')); return string.IsNullOrEmpty(p) ? null : p; }
        public File getParentFile() { string p = getParent(); return p == null ? null : new File(p); }
        public string getAbsolutePath() => Path.GetFullPath(path);
        public File getAbsoluteFile() => new File(getAbsolutePath());
        /// <summary>
        /// Same as getAbsolutePath in this stub, whereas Java's getCanonicalPath also resolves
        /// symbolic links and can throw IOException.
        /// </summary>
        public string getCanonicalPath() => Path.GetFullPath(path);
        public File getCanonicalFile() => new File(getCanonicalPath());
        public bool isAbsolute() => Path.IsPathRooted(path);
        public bool exists() => System.IO.File.Exists(path) || Directory.Exists(path);
        public bool isFile() => System.IO.File.Exists(path);
        public bool isDirectory() => Directory.Exists(path);
        /// <summary>
        /// Only checks that the path exists, whereas Java's canRead also checks that the program
        /// may read the file.
        /// </summary>
        public bool canRead() => exists();
        public bool canWrite() => exists() && (isDirectory() || !new FileInfo(path).IsReadOnly);
        public long length() => isFile() ? new FileInfo(path).Length : 0L;
        public long lastModified() => exists() ? java.util.Date.FromDateTime(System.IO.File.GetLastWriteTimeUtc(path)).getTime() : 0L;
        public bool setLastModified(long t)
        {
            if (!exists()) return false;
            System.IO.File.SetLastWriteTimeUtc(path, new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(t)); return true;
        }
        public bool delete()
        {
            try
            {
                if (System.IO.File.Exists(path)) { System.IO.File.Delete(path); return true; }
                if (Directory.Exists(path)) { Directory.Delete(path); return true; }
            }
            catch (System.IO.IOException) { }
            catch (UnauthorizedAccessException) { }
            return false;
        }
        public bool mkdir()
        {
            if (exists() || getParentFile() != null && !getParentFile().isDirectory()) return false;
            try { Directory.CreateDirectory(path); return true; } catch (System.IO.IOException) { return false; } catch (UnauthorizedAccessException) { return false; }
        }
        public bool mkdirs()
        {
            if (exists()) return false;
            try { Directory.CreateDirectory(path); return true; } catch (System.IO.IOException) { return false; } catch (UnauthorizedAccessException) { return false; }
        }
        public bool createNewFile()
        {
            if (exists()) return false;
            try { using (new FileStream(path, FileMode.CreateNew)) { } return true; }
            catch (System.IO.IOException x) { throw new IOException(x.Message); }
        }
        public bool renameTo(File dest)
        {
            // Only IOException becomes false here; an UnauthorizedAccessException from the move
            // propagates, while Java's renameTo reports a denied rename by returning false.
            try { if (isDirectory()) Directory.Move(path, dest.path); else System.IO.File.Move(path, dest.path); return true; }
            catch (System.IO.IOException) { return false; }
        }
        public string[] list() => isDirectory() ? Array.ConvertAll(Directory.GetFileSystemEntries(path), Path.GetFileName) : null;
        public File[] listFiles() => isDirectory() ? Array.ConvertAll(Directory.GetFileSystemEntries(path), p => new File(p)) : null;
        /// <summary>
        /// The absolute path is passed unchanged, while Java's toURL ends the URL of an existing
        /// directory with a slash.
        /// </summary>
        public java.net.URL toURL() => new java.net.URL("file", "", getAbsolutePath());
        public int compareTo(object o) => string.CompareOrdinal(path, ((File)o).path);
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is File f && f.path == path;
        public override int hashCode() => java.lang.String.instancehelper_hashCode(path) ^ 1234321;
        public override string toString() => path;
    }

    public abstract class InputStream : java.lang.Object, Closeable
    {
        public abstract int read();
        public virtual int read(byte[] b) => read(b, 0, b.Length);
        public virtual int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int c = read();
            if (c == -1) return -1;
            b[off] = (byte)c;
            int i = 1;
            for (; i < len; i++)
            {
                c = read();
                if (c == -1) break;
                b[off + i] = (byte)c;
            }
            return i;
        }
        public virtual long skip(long n) { long k = 0; while (k < n && read() != -1) k++; return k; }
        public virtual int available() => 0;
        public virtual void close() { }
        public virtual void mark(int limit) { }
        public virtual void reset() => throw new IOException("mark/reset not supported");
        public virtual bool markSupported() => false;
        void java.lang.AutoCloseable.close() => close();
    }

    public abstract class OutputStream : java.lang.Object, Closeable, Flushable
    {
        public abstract void write(int b);
        public virtual void write(byte[] b) => write(b, 0, b.Length);
        public virtual void write(byte[] b, int off, int len) { for (int i = 0; i < len; i++) write(b[off + i]); }
        public virtual void flush() { }
        public virtual void close() { }
        void java.lang.AutoCloseable.close() => close();
    }

    /// <summary>An InputStream reading a .NET stream.</summary>
    public class InputStreamWrapper : InputStream
    {
        internal readonly Stream stream;
        public InputStreamWrapper(Stream s) { stream = s; }
        public override int read() { try { return stream.ReadByte(); } catch (System.IO.IOException x) { throw new IOException(x.Message); } }
        public override int read(byte[] b, int off, int len)
        {
            if (len == 0) return 0;
            try { int n = stream.Read(b, off, len); return n == 0 ? -1 : n; } catch (System.IO.IOException x) { throw new IOException(x.Message); }
        }
        public override int available() => stream.CanSeek ? (int)Math.Min(int.MaxValue, stream.Length - stream.Position) : 0;
        public override void close() => stream.Dispose();
    }

    /// <summary>An OutputStream writing a .NET stream.</summary>
    public class OutputStreamWrapper : OutputStream
    {
        internal readonly Stream stream;
        public OutputStreamWrapper(Stream s) { stream = s; }
        public override void write(int b) { try { stream.WriteByte((byte)b); } catch (System.IO.IOException x) { throw new IOException(x.Message); } }
        public override void write(byte[] b, int off, int len) { try { stream.Write(b, off, len); } catch (System.IO.IOException x) { throw new IOException(x.Message); } }
        public override void flush() => stream.Flush();
        public override void close() => stream.Dispose();
    }

    /// <summary>A .NET stream over a Java stream, so System.IO readers and compressors can work on it.</summary>
    internal sealed class JavaStream : Stream
    {
        private readonly InputStream input;
        private readonly OutputStream output;
        public JavaStream(InputStream i) { input = i; }
        public JavaStream(OutputStream o) { output = o; }
        public override bool CanRead => input != null;
        public override bool CanWrite => output != null;
        public override bool CanSeek => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) { int n = input.read(buffer, offset, count); return n < 0 ? 0 : n; }
        public override void Write(byte[] buffer, int offset, int count) => output.write(buffer, offset, count);
        public override void Flush() => output?.flush();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        protected override void Dispose(bool disposing) { if (disposing) { input?.close(); output?.close(); } base.Dispose(disposing); }
        internal static Stream Of(InputStream i) => i == null ? throw new java.lang.NullPointerException() : i is InputStreamWrapper w ? w.stream : new JavaStream(i);
        internal static Stream Of(OutputStream o) => o is OutputStreamWrapper w ? w.stream : new JavaStream(o);
    }

    public class FileInputStream : InputStreamWrapper
    {
        public FileInputStream(string name) : base(Open(name)) { }
        public FileInputStream(File f) : base(Open(f.getPath())) { }
        private static Stream Open(string name)
        {
            try { return new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite); }
            catch (System.IO.IOException x) { throw new FileNotFoundException(name + " (" + x.Message + ")"); }
            catch (UnauthorizedAccessException x) { throw new FileNotFoundException(name + " (" + x.Message + ")"); }
            catch (ArgumentException x) { throw new FileNotFoundException(name + " (" + x.Message + ")"); }
        }
    }

    public class FileOutputStream : OutputStreamWrapper
    {
        public FileOutputStream(string name) : this(name, false) { }
        public FileOutputStream(string name, bool append) : base(Open(name, append)) { }
        public FileOutputStream(File f) : this(f.getPath(), false) { }
        public FileOutputStream(File f, bool append) : this(f.getPath(), append) { }
        private static Stream Open(string name, bool append)
        {
            try { return new FileStream(name, append ? FileMode.Append : FileMode.Create, FileAccess.Write); }
            catch (System.IO.IOException x) { throw new FileNotFoundException(name + " (" + x.Message + ")"); }
            catch (UnauthorizedAccessException x) { throw new FileNotFoundException(name + " (" + x.Message + ")"); }
        }
    }

    /// <summary>
    /// Closing disposes the MemoryStream, so later reads throw ObjectDisposedException, while
    /// closing Java's ByteArrayInputStream has no effect.
    /// </summary>
    public class ByteArrayInputStream : InputStreamWrapper
    {
        public ByteArrayInputStream(byte[] b) : base(new MemoryStream(b, false)) { }
        public ByteArrayInputStream(byte[] b, int off, int len) : base(new MemoryStream(b, off, len, false)) { }
        private long marked;
        public override bool markSupported() => true;
        public override void mark(int limit) { marked = stream.Position; }
        public override void reset() { stream.Position = marked; }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        private readonly MemoryStream buffer;
        public ByteArrayOutputStream() : this(32) { }
        public ByteArrayOutputStream(int size)
        {
            if (size < 0) throw new java.lang.IllegalArgumentException("Negative initial size: " + size);
            buffer = new MemoryStream(size);
        }
        public override void write(int b) => buffer.WriteByte((byte)b);
        public override void write(byte[] b, int off, int len) => buffer.Write(b, off, len);
        public virtual byte[] toByteArray() => buffer.ToArray();
        public virtual int size() => (int)buffer.Length;
        public virtual void reset() => buffer.SetLength(0);
        public virtual void writeTo(OutputStream o) => o.write(buffer.ToArray());
        public override string toString() => Encoding.UTF8.GetString(buffer.ToArray());
        public virtual string toString(string charset) => java.lang.String.newhelper(buffer.ToArray(), charset);
    }

    /// <summary>
    /// mark, reset and markSupported are not passed to the wrapped stream, so they act as
    /// InputStream's (no mark support), while Java's FilterInputStream delegates them.
    /// </summary>
    public class FilterInputStream : InputStream
    {
        protected internal InputStream @in;
        protected internal FilterInputStream(InputStream i) { @in = i; }
        public override long skip(long n) => @in.skip(n);
        public override int read() => @in.read();
        public override int read(byte[] b, int off, int len) => @in.read(b, off, len);
        public override int available() => @in.available();
        public override void close() => @in.close();
    }

    public class FilterOutputStream : OutputStream
    {
        protected internal OutputStream @out;
        public FilterOutputStream(OutputStream o) { @out = o; }
        public override void write(int b) => @out.write(b);
        public override void write(byte[] b, int off, int len) => @out.write(b, off, len);
        public override void flush() => @out.flush();
        public override void close() { try { flush(); } finally { @out.close(); } }
    }

    /// <summary>
    /// No buffering is done and the size argument is ignored without Java's check that it is
    /// positive; markSupported is false and reset throws, unlike Java's BufferedInputStream.
    /// </summary>
    public class BufferedInputStream : FilterInputStream
    {
        public BufferedInputStream(InputStream i) : base(i) { }
        public BufferedInputStream(InputStream i, int size) : base(i) { }
    }

    public class BufferedOutputStream : FilterOutputStream
    {
        public BufferedOutputStream(OutputStream o) : base(o) { }
        public BufferedOutputStream(OutputStream o, int size) : base(o) { }
    }

    public abstract class Reader : java.lang.Object, Closeable
    {
        public virtual int read()
        {
            var c = new char[1];
            return read(c, 0, 1) <= 0 ? -1 : c[0];
        }
        public virtual int read(char[] b) => read(b, 0, b.Length);
        public abstract int read(char[] b, int off, int len);
        public virtual bool ready() => false;
        public virtual long skip(long n) { long k = 0; while (k < n && read() != -1) k++; return k; }
        public virtual bool markSupported() => false;
        public virtual void mark(int readAheadLimit) => throw new IOException("mark() not supported");
        public virtual void reset() => throw new IOException("reset() not supported");
        public abstract void close();
        void java.lang.AutoCloseable.close() => close();
    }

    /// <summary>A Reader over a .NET TextReader.</summary>
    public class TextReaderReader : Reader
    {
        internal readonly TextReader reader;
        public TextReaderReader(TextReader r) { reader = r; }
        public override int read() => reader.Read();
        public override int read(char[] b, int off, int len) { if (len == 0) return 0; int n = reader.Read(b, off, len); return n == 0 ? -1 : n; }
        public override bool ready() => reader.Peek() >= 0;
        public override void close() => reader.Dispose();
    }

    public class InputStreamReader : TextReaderReader
    {
        public InputStreamReader(InputStream i) : base(new StreamReader(JavaStream.Of(i), new UTF8Encoding(false))) { }
        public InputStreamReader(InputStream i, string charset) : base(new StreamReader(JavaStream.Of(i), Charset(charset))) { }
        internal static Encoding Charset(string name)
        {
            try { return name.Equals("UTF-8", StringComparison.OrdinalIgnoreCase) || name.Equals("UTF8", StringComparison.OrdinalIgnoreCase) ? new UTF8Encoding(false) : Encoding.GetEncoding(name); }
            catch (ArgumentException) { throw new UnsupportedEncodingException(name); }
        }
    }

    public class FileReader : InputStreamReader
    {
        public FileReader(string name) : base(new FileInputStream(name)) { }
        public FileReader(File f) : base(new FileInputStream(f)) { }
    }

    public class StringReader : Reader
    {
        private string str;
        private int pos, marked;
        public StringReader(string s) { str = s ?? throw new java.lang.NullPointerException(); }
        private void Open() { if (str == null) throw new IOException("Stream closed"); }
        public override int read() { Open(); return pos < str.Length ? str[pos++] : -1; }
        public override int read(char[] b, int off, int len)
        {
            Open();
            if (len == 0) return 0;
            if (pos >= str.Length) return -1;
            int n = Math.Min(len, str.Length - pos);
            str.CopyTo(pos, b, off, n); pos += n;
            return n;
        }
        public override bool ready() { Open(); return true; }
        public override bool markSupported() => true;
        public override void mark(int readAheadLimit) { Open(); marked = pos; }
        public override void reset() { Open(); pos = marked; }
        public override void close() { str = null; }
    }

    /// <summary>java.io.BufferedReader: lines, and mark/reset through a replay buffer.</summary>
    public class BufferedReader : Reader
    {
        private readonly Reader input;
        private readonly System.Collections.Generic.List<int> buf = new System.Collections.Generic.List<int>();
        private System.Collections.Generic.List<int> recorded;
        private int pos;
        public BufferedReader(Reader r) { input = r; }
        public BufferedReader(Reader r, int size) { input = r; }
        public override int read()
        {
            int c = pos < buf.Count ? buf[pos++] : input.read();
            if (pos >= buf.Count) { buf.Clear(); pos = 0; }
            recorded?.Add(c);
            return c;
        }
        private void Unread(int c)
        {
            buf.Insert(pos, c);
            recorded?.RemoveAt(recorded.Count - 1);
        }
        public override int read(char[] b, int off, int len)
        {
            if (len == 0) return 0;
            int n = 0;
            while (n < len)
            {
                int c = read();
                if (c == -1) break;
                b[off + n++] = (char)c;
                if (!ready()) break;
            }
            return n == 0 ? -1 : n;
        }
        public virtual string readLine()
        {
            var sb = new StringBuilder();
            int c = read();
            if (c == -1) return null;
            while (c != -1 && c != '\n' && c != '\r') { sb.Append((char)c); c = read(); }
            if (c == '\r')
            {
                int n = read();
                if (n != '\n') Unread(n);
            }
            return sb.ToString();
        }
        public override bool ready() => pos < buf.Count || input.ready();
        public override bool markSupported() => true;
        public override void mark(int readAheadLimit) { recorded = new System.Collections.Generic.List<int>(); }
        public override void reset()
        {
            if (recorded == null) throw new IOException("Stream not marked");
            buf.InsertRange(pos, recorded);
            recorded.Clear();
        }
        public override void close() => input.close();
    }

    public abstract class Writer : java.lang.Object, Closeable, Flushable
    {
        public virtual void write(int c) => write(new[] { (char)c }, 0, 1);
        public virtual void write(char[] b) => write(b, 0, b.Length);
        public abstract void write(char[] b, int off, int len);
        public virtual void write(string s) => write(s.ToCharArray(), 0, s.Length);
        public virtual void write(string s, int off, int len) => write(s.ToCharArray(off, len), 0, len);
        public virtual Writer append(char c) { write(c); return this; }
        /// <summary>
        /// A null sequence throws a NullReferenceException here, while Java's append writes the
        /// text "null".
        /// </summary>
        public virtual Writer append(java.lang.CharSequence s) { write(s.ToString()); return this; }
        public abstract void flush();
        public abstract void close();
        void java.lang.AutoCloseable.close() => close();
    }

    /// <summary>A Writer over a .NET TextWriter.</summary>
    public class TextWriterWriter : Writer
    {
        internal readonly TextWriter writer;
        public TextWriterWriter(TextWriter w) { writer = w; }
        public override void write(int c) => writer.Write((char)c);
        public override void write(char[] b, int off, int len) => writer.Write(b, off, len);
        public override void write(string s) => writer.Write(s);
        public override void flush() => writer.Flush();
        public override void close() => writer.Dispose();
    }

    public class OutputStreamWriter : TextWriterWriter
    {
        public OutputStreamWriter(OutputStream o) : base(new StreamWriter(JavaStream.Of(o), new UTF8Encoding(false))) { }
        public OutputStreamWriter(OutputStream o, string charset) : base(new StreamWriter(JavaStream.Of(o), InputStreamReader.Charset(charset))) { }
        /// <summary>
        /// Gives the .NET web name such as "utf-8", while Java's getEncoding gives the historical
        /// name such as "UTF8".
        /// </summary>
        public virtual string getEncoding() => ((StreamWriter)writer).Encoding.WebName;
    }

    public class FileWriter : OutputStreamWriter
    {
        public FileWriter(string name) : base(new FileOutputStream(name)) { }
        public FileWriter(string name, bool append) : base(new FileOutputStream(name, append)) { }
        public FileWriter(File f) : base(new FileOutputStream(f)) { }
    }

    public class BufferedWriter : Writer
    {
        private readonly Writer output;
        public BufferedWriter(Writer w) { output = w; }
        public override void write(char[] b, int off, int len) => output.write(b, off, len);
        public override void write(string s) => output.write(s);
        public virtual void newLine() => output.write(System.Environment.NewLine);
        public override void flush() => output.flush();
        public override void close() => output.close();
    }

    public class StringWriter : Writer
    {
        private readonly java.lang.StringBuffer buffer = new java.lang.StringBuffer();
        public StringWriter() { }
        public StringWriter(int size) { }
        public override void write(int c) => buffer.append((char)c);
        public override void write(char[] b, int off, int len) => buffer.append(b, off, len);
        public override void write(string s) => buffer.append(s);
        public virtual java.lang.StringBuffer getBuffer() => buffer;
        public override void flush() { }
        public override void close() { }
        public override string toString() => buffer.toString();
    }

    /// <summary>
    /// Emit drops IOExceptions as Java does, but there is no checkError to see them. The write
    /// methods inherited from FilterOutputStream still throw. With autoFlush, every print flushes,
    /// not only println, byte arrays or newlines as in Java.
    /// </summary>
    public class PrintStream : FilterOutputStream
    {
        private readonly Encoding encoding;
        private readonly bool autoFlush;
        public PrintStream(OutputStream o) : this(o, false) { }
        public PrintStream(OutputStream o, bool autoFlush) : base(o) { this.autoFlush = autoFlush; encoding = Encoding.UTF8; }
        public PrintStream(OutputStream o, bool autoFlush, string charset) : base(o) { this.autoFlush = autoFlush; encoding = InputStreamReader.Charset(charset); }
        internal PrintStream(Stream s) : this(new OutputStreamWrapper(s), true) { }
        public PrintStream(string fileName) : this(new FileOutputStream(fileName)) { }
        public PrintStream(File f) : this(new FileOutputStream(f)) { }
        private void Emit(string s)
        {
            try { byte[] b = encoding.GetBytes(s); @out.write(b, 0, b.Length); if (autoFlush) @out.flush(); }
            catch (IOException) { }
        }
        public virtual void print(string s) => Emit(s ?? "null");
        public virtual void print(object o) => Emit(java.lang.String.valueOf(o));
        public virtual void print(int i) => Emit(java.lang.String.valueOf(i));
        public virtual void print(long l) => Emit(java.lang.String.valueOf(l));
        public virtual void print(double d) => Emit(java.lang.String.valueOf(d));
        public virtual void print(bool b) => Emit(java.lang.String.valueOf(b));
        public virtual void print(char c) => Emit(c.ToString());
        public virtual void println() => Emit(System.Environment.NewLine);
        public virtual void println(string s) => Emit((s ?? "null") + System.Environment.NewLine);
        public virtual void println(object o) => Emit(java.lang.String.valueOf(o) + System.Environment.NewLine);
        public virtual void println(int i) => println(java.lang.String.valueOf(i));
        public virtual void println(long l) => println(java.lang.String.valueOf(l));
        public virtual void println(double d) => println(java.lang.String.valueOf(d));
        public virtual void println(bool b) => println(java.lang.String.valueOf(b));
        public virtual void println(char c) => println(c.ToString());
    }

    /// <summary>
    /// No method here catches exceptions from the wrapped writer, so I/O errors reach the caller
    /// and there is no checkError, unlike Java's PrintWriter.
    /// </summary>
    public class PrintWriter : Writer
    {
        protected internal Writer @out;
        private readonly bool autoFlush;
        public PrintWriter(Writer w) : this(w, false) { }
        public PrintWriter(Writer w, bool autoFlush) { @out = w; this.autoFlush = autoFlush; }
        public PrintWriter(OutputStream o) : this(new OutputStreamWriter(o), false) { }
        public PrintWriter(OutputStream o, bool autoFlush) : this(new OutputStreamWriter(o), autoFlush) { }
        public override void write(char[] b, int off, int len) => @out.write(b, off, len);
        public override void write(string s) => @out.write(s);
        public virtual void print(string s) => write(s ?? "null");
        public virtual void print(object o) => write(java.lang.String.valueOf(o));
        public virtual void print(int i) => write(java.lang.String.valueOf(i));
        public virtual void print(double d) => write(java.lang.String.valueOf(d));
        public virtual void println() { write(System.Environment.NewLine); if (autoFlush) flush(); }
        public virtual void println(string s) { print(s); println(); }
        public virtual void println(object o) { print(o); println(); }
        public virtual void println(int i) { print(i); println(); }
        public override void flush() => @out.flush();
        public override void close() => @out.close();
    }

    /// <summary>java.io.ObjectOutputStream: objects go out by .NET serialization.</summary>
    public class ObjectOutputStream : OutputStream
    {
        private readonly OutputStream output;
        public ObjectOutputStream(OutputStream o) { output = o; }
        /// <summary>
        /// Writes .NET BinaryFormatter data rather than Java's serialization format, and no stream
        /// header is written at construction, unlike Java's ObjectOutputStream.
        /// </summary>
        public void writeObject(object o)
        {
            try { new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(JavaStream.Of(output), o); }
            catch (System.Runtime.Serialization.SerializationException x) { throw new NotSerializableException(x.Message); }
        }
        public override void write(int b) => output.write(b);
        /// <summary>
        /// Does nothing, while Java's defaultWriteObject writes the current class's non-static,
        /// non-transient fields.
        /// </summary>
        public virtual void defaultWriteObject() { }
        public override void flush() => output.flush();
        public override void close() => output.close();
    }

    /// <summary>java.io.ObjectInputStream: objects come in by .NET serialization.</summary>
    public class ObjectInputStream : InputStream
    {
        private readonly InputStream input;
        public ObjectInputStream(InputStream i) { input = i; }
        public object readObject()
        {
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new Resolver(this) };
            try { return formatter.Deserialize(JavaStream.Of(input)); }
            catch (System.Runtime.Serialization.SerializationException x) { throw new InvalidClassException(x.Message); }
        }
        /// <summary>Each class the stream names is resolved here first, so a subclass can refuse classes.</summary>
        protected virtual java.lang.Class resolveClass(ObjectStreamClass desc) => java.lang.Class.of(desc.type);
        /// <summary>
        /// Always throws, while Java's default resolveProxyClass builds a proxy class for the named
        /// interfaces.
        /// </summary>
        protected virtual java.lang.Class resolveProxyClass(string[] interfaces) => throw new java.lang.ClassNotFoundException("proxy classes");
        private sealed class Resolver : System.Runtime.Serialization.SerializationBinder
        {
            private readonly ObjectInputStream owner;
            public Resolver(ObjectInputStream o) { owner = o; }
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type t = Type.GetType(typeName + ", " + assemblyName, true);
                return owner.resolveClass(ObjectStreamClass.lookup(java.lang.Class.of(t))).Type;
            }
        }
        public override int read() => input.read();
        /// <summary>
        /// Does nothing, while Java's defaultReadObject reads the current class's non-static,
        /// non-transient fields.
        /// </summary>
        public virtual void defaultReadObject() { }
        public override void close() => input.close();
    }

    public sealed class ObjectStreamClass : java.lang.Object
    {
        internal readonly Type type;
        private ObjectStreamClass(Type t) { type = t; }
        /// <summary>
        /// Always builds a descriptor, even for a class that is not serializable, where Java's
        /// lookup returns null. getSerialVersionUID is fixed at 0 rather than the declared or
        /// computed value.
        /// </summary>
        public static ObjectStreamClass lookup(java.lang.Class c) => new ObjectStreamClass(c.Type);
        public string getName() => java.lang.Class.of(type).getName();
        public long getSerialVersionUID() => 0L;
    }

    [Serializable] public class IOException : java.lang.Exception { protected IOException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { } public IOException() { } public IOException(string m) : base(m) { } public IOException(string m, System.Exception c) : base(m, c) { } public IOException(System.Exception c) : base(c) { } }
    [Serializable] public class FileNotFoundException : IOException { public FileNotFoundException() { } public FileNotFoundException(string m) : base(m) { } }
    [Serializable] public class EOFException : IOException { public EOFException() { } public EOFException(string m) : base(m) { } }
    [Serializable] public class UnsupportedEncodingException : IOException { public UnsupportedEncodingException() { } public UnsupportedEncodingException(string m) : base(m) { } }
    [Serializable] public class CharConversionException : IOException { public CharConversionException() { } public CharConversionException(string m) : base(m) { } }
    [Serializable] public class InterruptedIOException : IOException { public InterruptedIOException() { } public InterruptedIOException(string m) : base(m) { } }
    [Serializable] public class ObjectStreamException : IOException { public ObjectStreamException() { } public ObjectStreamException(string m) : base(m) { } }
    [Serializable] public class InvalidClassException : ObjectStreamException { public InvalidClassException(string m) : base(m) { } public InvalidClassException(string c, string m) : base(c + "; " + m) { } }
    [Serializable] public class NotSerializableException : ObjectStreamException { public NotSerializableException() { } public NotSerializableException(string m) : base(m) { } }
}

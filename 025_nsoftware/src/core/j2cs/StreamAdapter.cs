/*
 * Wraps a .NET Stream behind a Java-style interface: Read returns -1 at end of data instead of 0,
 * and Available reports the bytes left. The parameterless constructor backs it with a
 * MemoryStream. The file stream subclasses here reach that constructor implicitly and override the
 * calls instead. ToByteArray returns content only for a MemoryStream.
 */
namespace nsoftware.core.j2cs
{
    using System.IO;

    internal class StreamAdapter
    {
        protected internal Stream InnerStream;

        internal StreamAdapter(Stream stream)
        {
            InnerStream = stream;
        }

        internal StreamAdapter() : this(new System.IO.MemoryStream())
        {
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static Stream GetStream(StreamAdapter adapter)
        {
            return adapter.InnerStream;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static StreamAdapter FromStream(Stream stream)
        {
            return stream == null ? null : new StreamAdapter(stream);
        }

        public virtual int Available()
        {
            // Needs a stream that supports Length and Position; a non-seekable stream throws
            // NotSupportedException.
            return (int)(InnerStream.Length - InnerStream.Position);
        }

        public virtual int ReadByte()
        {
            return InnerStream.ReadByte();
        }

        public virtual int Read(byte[] buffer)
        {
            return Read(buffer, 0, buffer.Length);
        }

        public virtual int Read(byte[] buffer, int offset, int count)
        {
            int read = InnerStream.Read(buffer, offset, count);
            // A 0 from Stream.Read means end of data and is mapped to -1, so a requested count of
            // 0 also returns -1.
            return read == 0 ? -1 : read;
        }

        public virtual void WriteByte(int value)
        {
            InnerStream.WriteByte((byte)value);
        }

        public virtual void WriteChar(char value)
        {
            // The char is cast to a byte, so only its low 8 bits are written.
            InnerStream.WriteByte((byte)value);
        }

        public virtual void Write(byte[] buffer, int offset, int count)
        {
            InnerStream.Write(buffer, offset, count);
        }

        public virtual void Write(byte[] buffer)
        {
            InnerStream.Write(buffer, 0, buffer.Length);
        }

        public virtual byte[] ToByteArray()
        {
            // Any other stream type gives null.
            return this.InnerStream is MemoryStream ? ((MemoryStream)InnerStream).ToArray() : null;
        }

        public virtual void Close()
        {
            if (InnerStream != null) InnerStream.Close();
        }
    }
}

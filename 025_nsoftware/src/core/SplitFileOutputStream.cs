/*
 * Writes a byte stream to one file, or splits it across numbered files of at most maxFileSize
 * bytes each. With a positive size and a '?' run after the first character of the name, that run
 * is replaced by a zero-padded counter. For example, "part??.bin" with size 100 and 250 bytes
 * gives part00.bin and part01.bin of 100 bytes and part02.bin of 50. Every new file is checked
 * against the overwrite flag before it is created, and bytesWritten counts the current file only.
 */
namespace nsoftware.core
{
    using System;
    using System.IO;
    using nsoftware.core.j2cs;

    internal class SplitFileOutputStream : StreamAdapter
    {
        internal iph80b output = null;
        private bool overwrite = false;
        private string fileNameTemplate = "";
        /// <summary>
        /// Zero or less turns splitting off, and every write then goes to one file.
        /// </summary>
        private long maxFileSize = 0;
        private long bytesWritten = 0;
        private int fileIndex = 0;

        public SplitFileOutputStream(string fileName, long maxFileSize, bool overwrite)
        {
            this.maxFileSize = maxFileSize;
            this.fileNameTemplate = fileName;
            this.overwrite = overwrite;
            this.OpenNextFile(fileName);
        }

        private void OpenNextFile(string fileName)
        {
            try
            {
                if (this.output != null)
                {
                    this.output.Close();
                }
            }
            catch (IOException)
            {
                throw new InternalException(304, "Error closing file \"" + fileName + "\".");
            }
            // Reset before the name is built, so the limit counts from the start of each new file.
            this.bytesWritten = 0;
            if (this.maxFileSize > 0 && fileName.IndexOf("?") > 0)
            {
                int start = fileName.IndexOf("?");
                int count = 0;
                for (int i = start; i < fileName.Length && fileName[i] == '?'; i++)
                {
                    count++;
                }
                // The counter fills the '?' run with leading zeros and is never truncated, so
                // index 7 with "???" gives "007".
                string number = "" + this.fileIndex;
                while (count > number.Length)
                {
                    number = "0" + number;
                }
                fileName = Utils.Substring(fileName, 0, start) + number + Utils.Substring(fileName, start + count);
                this.fileIndex++;
            }
            bool exists = new FileInfo(fileName).Exists;
            // The overwrite check runs for every numbered file, so a split can stop midway with
            // code 8 when a later part already exists.
            if (!this.overwrite && exists)
            {
                throw new InternalException(8, "File \"" + fileName + "\" exists and Overwrite is set to false.");
            }
            try
            {
                this.output = new iph80b(fileName);
            }
            catch (IOException)
            {
                throw new InternalException(3, "Cannot create file \"" + fileName + "\".");
            }
        }

        public override void WriteChar(char value)
        {
            this.WriteByte(value);
        }

        public override void Write(byte[] buffer)
        {
            this.Write(buffer, 0, buffer.Length);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new NullReferenceException();
            }
            if (!(offset >= 0 && offset <= buffer.Length && count >= 0 && offset + count <= buffer.Length && offset + count >= 0))
            {
                throw new Exception();
            }
            while (count > 0)
            {
                int chunk = count;
                if (this.maxFileSize > 0)
                {
                    // The chunk is what still fits in the current file, for example 30 bytes when
                    // 70 of 100 are written.
                    chunk = (int)Math.Min(count, this.maxFileSize - this.bytesWritten);
                }
                this.output.Write(buffer, offset, chunk);
                offset += chunk;
                count -= chunk;
                this.bytesWritten += chunk;
                // A full file is closed and the next one opened at once. After a write that ends
                // exactly on the limit, the next file already exists even if nothing more is
                // written.
                if (this.maxFileSize > 0 && this.bytesWritten >= this.maxFileSize)
                {
                    this.OpenNextFile(this.fileNameTemplate);
                }
            }
        }

        public override void Close()
        {
            this.output.Close();
        }

        public override void WriteByte(int value)
        {
            // Unlike Write, the single-byte path rolls over lazily, just before the byte that
            // would pass the limit.
            if (this.maxFileSize > 0 && this.bytesWritten >= this.maxFileSize)
            {
                this.OpenNextFile(this.fileNameTemplate);
            }
            try
            {
                this.output.WriteByte(value);
            }
            catch (IOException)
            {
                throw new InternalException(3, "Cannot create file \"" + this.fileNameTemplate + "\".");
            }
            this.bytesWritten++;
        }

        public int GetFileIndex()
        {
            // Counts the numbered files opened so far, which is also the number the next file will
            // get.
            return this.fileIndex;
        }
    }
}

/*
 * Reads a single file, or a numbered series of files as one continuous byte stream. When the name
 * has a run of '?' after its first character, that first run is replaced by a zero-padded counter,
 * so "log??.txt" reads log00.txt, log01.txt and so on. Available and ReadByte move on to the next
 * file when the current one has no bytes left. The series ends at the first numbered file that
 * cannot be opened, and reads then return end of stream.
 */
namespace nsoftware.core
{
    using System;
    using System.IO;
    using nsoftware.core.j2cs;

    internal class SequentialFileInputStream : StreamAdapter
    {
        private iph80m input;
        private string fileNameTemplate = "";
        /// <summary>
        /// True while the name is a numbered template and more files in the series may still be
        /// opened.
        /// </summary>
        private bool isSequence = false;
        /// <summary>
        /// Counter for the next numbered file. It is already 1 once the first numbered file is
        /// open.
        /// </summary>
        private int fileIndex = 0;

        public SequentialFileInputStream(string fileName)
        {
            this.fileNameTemplate = fileName;
            this.OpenNextFile(fileName);
        }

        private void OpenNextFile(string fileName)
        {
            try
            {
                if (this.input != null) this.input.Close();
            }
            catch (IOException)
            {
                throw new InternalException(304, "Error closing file \"" + fileName + "\".");
            }
            // IndexOf > 0 means a '?' in the first position does not start a series.
            if (fileName.IndexOf("?") > 0)
            {
                this.isSequence = true;
                int start = fileName.IndexOf("?");
                int count = 0;
                for (int i = start; i < fileName.Length && fileName[i] == '?'; i++)
                {
                    count++;
                }
                // The counter is padded to the length of the '?' run but never cut: index 5 with
                // "??" gives "05", and index 123 gives "123".
                string number = "" + this.fileIndex;
                while (count > number.Length)
                {
                    number = "0" + number;
                }
                fileName = Utils.Substring(fileName, 0, start) + number + Utils.Substring(fileName, start + count);
                this.fileIndex++;
            }
            bool exists = new FileInfo(fileName).Exists;
            // Only a plain file name reaches this check with index 0, because a series has already
            // advanced its counter.
            if (this.fileIndex == 0 && !exists)
            {
                throw new InternalException(4, "File \"" + fileName + "\" does not exist.");
            }
            try
            {
                this.input = new iph80m(fileName);
            }
            catch (IOException)
            {
                // In a series, a file that fails to open marks the end. The counter steps back to
                // that file's number, so after log00 and log01 open and log02 fails, GetFileIndex
                // returns 2.
                if (this.fileIndex > 0)
                {
                    input = null;
                    isSequence = false;
                    fileIndex--;
                }
                else
                {
                    throw new InternalException(4, "Cannot open file \"" + fileName + "\" for reading.");
                }
            }
        }

        public override int ReadByte()
        {
            // Available already advances when the current file is empty, so this opens a further
            // file only if the new file also reports 0 bytes.
            if (isSequence && Available() == 0)
            {
                OpenNextFile(fileNameTemplate);
            }
            return input == null ? -1 : input.ReadByte();
        }

        public override int Read(byte[] buffer)
        {
            return Read(buffer, 0, buffer.Length);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new NullReferenceException();
            }
            // The range offset..offset+count must lie inside the buffer; the last term catches an
            // int overflow of the sum.
            if (!(offset >= 0 && offset <= buffer.Length && count >= 0 && offset + count <= buffer.Length && offset + count >= 0))
            {
                throw new Exception();
            }
            if (count == 0)
            {
                return 0;
            }
            int value = ReadByte();
            if (value == -1)
            {
                // Like StreamAdapter.Read, end of data is reported as -1, not 0.
                return -1;
            }
            buffer[offset] = (byte)value;
            int read = 1;
            // An IOException after the first byte ends the read early and returns the bytes
            // already stored.
            try
            {
                for (; read < count; read++)
                {
                    value = ReadByte();
                    if (value == -1)
                    {
                        break;
                    }
                    buffer[offset + read] = (byte)value;
                }
            }
            catch (IOException)
            {
            }
            return read;
        }

        public override int Available()
        {
            if (isSequence && input.Available() == 0)
            {
                OpenNextFile(fileNameTemplate);
            }
            return input == null ? 0 : input.Available();
        }

        public override void Close()
        {
            if (input != null)
            {
                input.Close();
            }
        }

        public int GetFileIndex()
        {
            return fileIndex;
        }
    }
}

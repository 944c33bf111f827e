/*
 * Stream holders derived from iph80d that give it a stream: from a byte array (iph80j), from a
 * file opened for shared reading (iph80m), or from a file created or appended (iph80b); iph80a
 * adds reading through c() and a reset. The file constructors rethrow UnauthorizedAccessException
 * as IOException with the same message.
 */
using System;
using System.IO;

namespace nsoftware.core.j2cs {
    internal class iph80a : iph80d
    {
        public byte[] a()
        {
            return c();
        }
        public void b()
        {
            // Rewinding and truncating to zero empties the stream in place, so later writes start
            // at byte 0 with no old data left.
            base.mb.Position = 0L;
            base.mb.SetLength(0L);
        }
    }
}

namespace nsoftware.core.j2cs {
    internal class iph80j : iph80d
    {
        internal iph80j(byte[] data) : base(new MemoryStream(data)) {
        }
    }
}

namespace nsoftware.core.j2cs {
    internal class iph80m : iph80d
    {
        internal iph80m(iph80o file) : this(file.d()) {
        }
        internal iph80m(string path) {
            try {
                mb = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (UnauthorizedAccessException exception) {
                throw new IOException(exception.Message);
            }
        }
    }
}

namespace nsoftware.core.j2cs {
    internal class iph80b : iph80d
    {
        internal iph80b(string path) {
            try {
                mb = new FileStream(path, FileMode.Create);
            }
            catch (UnauthorizedAccessException exception) {
                throw new IOException(exception.Message);
            }
        }
        internal iph80b(string path, bool append) {
            try {
                // FileMode.Append creates a missing file and writes at its end; Create truncates
                // an existing file.
                mb = new FileStream(path, append ? FileMode.Append : FileMode.Create);
            }
            catch (UnauthorizedAccessException exception) {
                throw new IOException(exception.Message);
            }
        }
    }
}

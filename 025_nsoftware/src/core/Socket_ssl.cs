/*
 * Supports the emulated asynchronous socket calls and a socket trace facility. The result and
 * worker classes carry a blocking connect or receive onto a background thread and store its
 * outcome for the End call. SocketTracer reads a setting string and wraps each new socket. In
 * record modes, a TracingSocket writes every call, result and data chunk to a trace file through
 * TraceWriter. In replay mode, the file is either sent to a replay server whose returned endpoint
 * ReplaySocket connects to, or read locally by ReplayReader into data chunks.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Collections;
using System.Text;
using System.Diagnostics;

namespace nsoftware.core
{
    // CALLBACKS

	
    internal class ConnectAsyncResult : AsyncResultBase
    {
        internal ConnectAsyncResult(Object state) : base(state)
        {
        }

        /// <summary>
        /// Set by the worker when Connect throws; EndConnect rethrows it, and null means the
        /// connect succeeded.
        /// </summary>
        internal Exception error;
    }

    internal class ReceiveAsyncResult : AsyncResultBase
    {
        internal ReceiveAsyncResult(Object state) : base(state)
        {
        }

        /// <summary>
        /// Only meaningful when error is null: the count Receive returned for bytes placed into the
        /// caller's buffer at the given offset.
        /// </summary>
        internal int bytesReceived;

        internal Exception error;
    }

	
    // ASYNC RUNNABLES

    internal class SocketWorker
    {
        internal SocketWorker(Socket socket, AsyncCallback callback)
        {
            this.socket = socket;
            this.callback = callback;
        }

        internal Socket socket;

        internal AsyncCallback callback;
    }

    internal class ConnectWorker : SocketWorker
    {
        private ConnectAsyncResult result;
        private EndPoint endPoint;

        internal ConnectWorker(Socket socket, EndPoint endPoint, AsyncCallback callback, ConnectAsyncResult result) : base(socket, callback)
        {
            this.result = result;
            this.endPoint = endPoint;
        }

	

        /// <summary>
        /// Any exception from Connect is stored rather than thrown, since nothing on this
        /// background thread would catch it. isCompleted is set before the callback, so the
        /// callback sees the operation as finished.
        /// </summary>
        internal void Run()
        {
            try {
                base.socket.Connect(this.endPoint);
            } catch (Exception ex) {
                result.error = ex;
            }
            result.isCompleted = true;
            base.callback(result);
        }
    }

    internal class ReceiveWorker : SocketWorker
    {
        private ReceiveAsyncResult result;
        private byte[] buffer;
        private int offset;
        private int size;
        private SocketFlags flags;

        internal ReceiveWorker(Socket socket, byte[] buffer, int offset, int size, SocketFlags flags, AsyncCallback callback, ReceiveAsyncResult result) : base(socket, callback)
        {
            this.result = result;
            this.buffer = buffer;
            this.offset = offset;
            this.size = size;
            this.flags = flags;
        }

        internal void Run()
        {
            try
            {
                // Fills the caller's buffer directly, so the caller must leave that buffer alone
                // until EndReceive.
                result.bytesReceived = base.socket.Receive(this.buffer, this.offset, this.size, this.flags);
            }
            catch (Exception ex)
            {
                result.error = ex;
            }
            result.isCompleted = true;
            base.callback(result);
        }
    }

    internal class SocketTracer : IDisposable
    {
        /// <summary>
        /// When connectionCounter is nonzero, each wrapped socket gets its own file, named by
        /// appending the counter to this name.
        /// </summary>
        internal string baseFileName;
        internal int connectionCounter;
        /// <summary>
        /// Truncate stands for "no mode chosen yet". The constructor rejects that state, so it
        /// never reaches a FileStream.
        /// </summary>
        internal FileMode mode = FileMode.Truncate;
        internal string serverAddress;
        internal bool checkSentBytes = true;
        internal string[] parameters;
        internal TraceWriter traceWriter;
        internal ArrayList openWriters = new ArrayList();
        internal Stream traceStream;
        internal TraceReader traceReader;
        internal Stream replayStream;
        internal ReplayServerConnection replayServer;
        internal SocketTracer(String settings)
        {
            this.parameters = settings.Split(';');
            // The first ';'-separated entry is the trace file name. The entries are matched as
            // options case-insensitively.
            this.baseFileName = (this.parameters)[0];
            foreach (String option in (this.parameters))
            {
                switch (option.ToLower())
                {
                    case "onefileperconnection":
                        this.connectionCounter = 1;
                        break;
                    case "dontchecksentbytes":
                        this.checkSentBytes = false;
                        break;
                    case "replay":
                        this.mode = FileMode.Open;
                        break;
                    case "overwrite":
                        this.mode = FileMode.Create;
                        break;
                    case "append":
                        this.mode = FileMode.Append;
                        break;
                    case "record":
                        // record applies only when no other mode was given, while the other three
                        // modes overwrite one another, so the last one wins. "t;append;record"
                        // stays Append, and "t;record;overwrite" ends as Create.
                        if (this.mode == FileMode.Truncate) this.mode = FileMode.CreateNew;
                        break;
                    default:
                        if (option.ToLower().StartsWith("serveraddress:"))
                        {
                            // The address keeps its original case; only the prefix match ignores
                            // case.
                            this.serverAddress = option.Substring("serveraddress:".Length).Trim();
                        }
                        break;
                }
            }
            if (this.mode == FileMode.Truncate)
            {
                this.mode = FileMode.CreateNew;
                // The settings are incomplete without one of the four modes, so construction fails
                // instead of going on with the placeholder.
                throw new Exception("Please specify tracing mode {overwrite, append, record, replay}");
            }
        }

        internal SocketWrapper Wrap(SocketWrapper socket)
        {
            // With one file per connection, the names run base1, base2 and so on. For base name
            // "t", the first socket uses "t1" and the counter moves to 2.
            String fileName = (this.connectionCounter != 0) ? this.baseFileName + (this.connectionCounter++) : this.baseFileName;
            if (this.mode == FileMode.Open)
            {
                if (this.serverAddress != null)
                {
                    // The server connection is created once and reused. Later sockets resend a
                    // trace only when each connection has its own file; otherwise they share the
                    // first trace.
                    if (this.replayServer == null)
                    {
                        this.replayServer = new ReplayServerConnection(this.serverAddress, this.parameters);
                        Stream trace = new FileStream(fileName, this.mode);
                        this.replayServer.SendTrace(trace);
                    }
                    else
                    {
                        if (this.connectionCounter != 0)
                        {
                            Stream trace = new FileStream(fileName, this.mode);
                            this.replayServer.SendTrace(trace);
                        }
                    }
                    return new ReplaySocket(socket, this.replayServer);
                }
                else
                {
                    // A new reader is opened for the first socket, or for each per-connection
                    // file, after closing the previous reader so its file is released. Otherwise
                    // sockets keep reading the same file.
                    if (this.traceReader == null || this.connectionCounter != 0)
                    {
                        this.replayStream = new FileStream(fileName, this.mode);
                        if (this.traceReader != null) this.traceReader.Close();
                        this.traceReader = new ReplayReader(this.replayStream);
                    }
                    return new iph80dd((ReplayReader)this.traceReader, this.checkSentBytes);
                }
            }
            else
            {
                if (this.traceWriter == null || this.connectionCounter != 0)
                {
                    this.traceStream = new FileStream(fileName, this.mode);
                    // A replaced writer is kept in openWriters so that Dispose can still close its
                    // file.
                    if (this.traceWriter != null) this.openWriters.Add(this.traceWriter);
                    this.traceWriter = new TraceWriter(this.traceStream);
                }
                return new TracingSocket(socket, this.traceWriter);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Each close is tried separately and failures are ignored. A field that is null or already
        /// closed, as the reader is in record mode, therefore does not stop the others from
        /// closing.
        /// </summary>
        public void Dispose()
        {
            foreach (TraceWriter writer in this.openWriters)
            {
                try
                {
                    writer.Close();
                }
                catch
                {
                }
            }
            try
            {
                this.traceWriter.Close();
            }
            catch
            {
            }
            try
            {
                this.traceStream.Close();
            }
            catch
            {
            }
            try
            {
                this.traceReader.Close();
            }
            catch
            {
            }
            try
            {
                this.replayStream.Close();
            }
            catch
            {
            }
        }

        #endregion
    }

    internal class TraceWriter
    {
        /// <summary>
        /// The text writer and the raw Write calls share this stream. AutoFlush makes each text
        /// line reach the stream before any raw bytes written after it, keeping header lines and
        /// data in order.
        /// </summary>
        private Stream stream;
        private StreamWriter writer;
        private readonly string[] noParameters = new string[0];

        internal TraceWriter(Stream stream)
        {
            this.stream = stream;
            this.writer = new StreamWriter(stream);
            this.writer.AutoFlush = true;
        }

        /// <summary>
        /// Closes the underlying stream directly; with AutoFlush on, the writer holds no unwritten
        /// text at that point.
        /// </summary>
        internal void Close()
        {
            stream.Close();
        }

        internal void WriteCall(string method)
        {
            this.WriteCall(method, noParameters);
        }

        internal void WriteCall(string method, String[] parameters)
        {
            StringBuilder line = new StringBuilder();
            // The thread id written here is the thread's hash code.
            line.Append("Time=").Append(DateTime.Now).Append("|ThreadId=").Append(Thread.CurrentThread.GetHashCode()).Append("|Method=").Append(method);

            // parameters alternates names and values, so i advances twice per pass.
            // {"Return","5","DataChunkSize","5"} appends "|Return=5|DataChunkSize=5". An
            // odd-length array throws when it reaches the missing last value.
            for (int i = 0; i < parameters.Length; )
            {
                line.Append('|').Append(parameters[i++]).Append('=').Append(parameters[i++]);
            }

            this.writer.WriteLine(line.ToString());
        }

        internal void WriteReturn(string method)
        {
            this.WriteResult(method, null, noParameters);
        }

        internal void WriteReturn(string method, String[] parameters)
        {
            this.WriteResult(method, null, parameters);
        }

        internal void WriteException(string method, Exception error)
        {
            this.WriteResult(method, error, noParameters);
        }

        internal void WriteResult(String method, Exception error, String[] parameters)
        {
            StringBuilder line = new StringBuilder();
            line.Append("Time=").Append(DateTime.Now).Append("|ThreadId=").Append(Thread.CurrentThread.GetHashCode()).Append("|Method=").Append(method);
            // The text "null" marks success, and ReplayReader compares this field against it to
            // detect failed connects. Socket errors add their error code after a colon.
            line.Append("|Exception=").Append(error == null ? "null" : error.GetType().ToString());
            if (error is SocketException) line.Append(':').Append(((SocketException)error).ErrorCode);
            for (int i = 0; i < parameters.Length; )
            {
                line.Append('|').Append(parameters[i++]).Append('=').Append(parameters[i++]);
            }

            this.writer.WriteLine(line.ToString());
        }

        /// <summary>
        /// Raw bytes go straight to the stream, followed by a line break through the writer.
        /// ReplayReader reads exactly count bytes after the header line, then skips two bytes for
        /// this break.
        /// </summary>
        internal void WriteData(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
            writer.WriteLine();
        }
    }

    internal class TracingSocket : SocketWrapper
    {
        internal SocketWrapper inner;
        private TraceWriter trace;
        private byte[] receiveBuffer;
        private int receiveOffset;
        private int receiveSize;

        /// <summary>
        /// The base constructor shares the inner wrapper's socket and close state. Calls are still
        /// forwarded to inner, so its own overrides run.
        /// </summary>
        internal TracingSocket(SocketWrapper inner, TraceWriter trace) : base(inner)
        {
            this.inner = inner;
            this.trace = trace;
        }

        public override void Bind(EndPoint localEndPoint)
        {
            this.trace.WriteCall("Bind");
            try
            {
                inner.Bind(localEndPoint);
                this.trace.WriteReturn("Bind");
            }
            catch (Exception ex)
            {
                this.trace.WriteException("Bind", ex);
                throw ex;
            }
        }

        public override IAsyncResult BeginConnect(EndPoint remoteEndPoint, AsyncCallback callback, Object state)
        {
            this.trace.WriteCall("BeginConnect");
            try
            {
                IAsyncResult result =  inner.BeginConnect(remoteEndPoint, callback, state);
                this.trace.WriteReturn("BeginConnect");
                return result;
            }
            catch (Exception ex)
            {
                this.trace.WriteException("BeginConnect", ex);
                throw ex;
            }
        }

        public override void EndConnect(IAsyncResult asyncResult)
        {
            this.trace.WriteCall("EndConnect");
            try
            {
                inner.EndConnect(asyncResult);
                this.trace.WriteReturn("EndConnect");
            }
            catch (Exception ex)
            {
                this.trace.WriteException("EndConnect", ex);
                throw ex;
            }
        }

        public override IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags flags, AsyncCallback callback, Object state)
        {
            // A non-null receiveBuffer marks a receive in progress, which enforces one
            // BeginReceive per EndReceive.
            if (this.receiveBuffer != null) throw new Exception("Call out of sequence [BeginReceive].");
            this.trace.WriteCall("BeginReceive");
            try
            {
                // The buffer position is kept because the data is only in the buffer once
                // EndReceive runs, and it is logged then.
                this.receiveBuffer = buffer;
                this.receiveOffset = offset;
                this.receiveSize = size;
                IAsyncResult result =  inner.BeginReceive(buffer, offset, size, flags, callback, state);
                this.trace.WriteReturn("BeginReceive");
                return result;
            }
            catch (Exception ex)
            {
                // Cleared on failure, so a later BeginReceive is not rejected as out of sequence.
                this.receiveBuffer = null;
                this.trace.WriteException("BeginReceive", ex);
                throw ex;
            }
        }

        public override int EndReceive(IAsyncResult asyncResult)
        {
            if (this.receiveBuffer == null) throw new Exception("Call out of sequence [EndReceive].");
            this.trace.WriteCall("EndReceive");
            try
            {
                int received = inner.EndReceive(asyncResult);
                // The header line carrying DataChunkSize must come before the data, since
                // ReplayReader reads the size from that line before reading the bytes. A zero-byte
                // receive logs an empty chunk.
                trace.WriteReturn("EndReceive", new String[] { "Return", received.ToString(), "DataChunkSize", received.ToString() });
                this.trace.WriteData(receiveBuffer, receiveOffset, received);
                return received;
            }
            catch (Exception ex)
            {
                this.trace.WriteException("EndReceive", ex);
                throw ex;
            }
            finally
            {
                // Runs on both success and failure, ending the pending receive either way.
                this.receiveBuffer = null;
            }
        }

        public override int Send(byte[] buffer, int offset, int size, SocketFlags flags)
        {
            this.trace.WriteCall("Send");
            try
            {
                int sent = inner.Send(buffer, offset, size, flags);
                // Logs and records sent rather than size, since Send may accept fewer bytes than
                // offered.
                trace.WriteReturn("Send", new String[] { "Return", sent.ToString(), "DataChunkSize", sent.ToString() });
                this.trace.WriteData(buffer, offset, sent);
                return sent;
            }
            catch (Exception ex)
            {
                this.trace.WriteException("Send", ex);
                throw ex;
            }
        }

        public override void Shutdown(SocketShutdown how)
        {
            this.trace.WriteCall("Shutdown");
            try
            {
                inner.Shutdown(how);
                this.trace.WriteReturn("Shutdown");
            }
            catch (Exception ex)
            {
                this.trace.WriteException("Shutdown", ex);
                throw ex;
            }
        }

        public override void Close()
        {
            this.trace.WriteCall("Close");
            try
            {
                inner.Close();
                this.trace.WriteReturn("Close");
            }
            catch (Exception ex)
            {
                this.trace.WriteException("Close", ex);
                throw ex;
            }
        }

        /// <summary>
        /// The remaining members forward to inner without tracing.
        /// </summary>
        public override bool GetBlocking()
        {
             return inner.GetBlocking();
        }

        public override void SetBlocking(bool blocking)
        {
             inner.SetBlocking(blocking);
        }

        public override bool IsConnected()
        {
             return inner.IsConnected();
        }

        public override Object GetSocketOption(SocketOptionLevel level, SocketOptionName name)
        {
             return inner.GetSocketOption(level, name);
        }

        public override EndPoint GetLocalEndPoint()
        {
             return inner.GetLocalEndPoint();
        }

        public override bool Poll(int microSeconds, SelectMode mode)
        {
             return inner.Poll(microSeconds, mode);
        }

        public override void SetSocketOption(SocketOptionLevel level, SocketOptionName name, int value)
        {
             inner.SetSocketOption(level, name, value);
        }

        public override void SetSocketOption(SocketOptionLevel level, SocketOptionName name, Object value)
        {
             inner.SetSocketOption(level, name, value);
        }
    }

    internal class ReplayServerConnection
    {
        private Socket socket;
        private string[] parameters;
        internal IPEndPoint endPoint;
        
        /// <summary>
        /// host is first tried as a literal IP address; otherwise it is resolved through DNS and
        /// the first address is used.
        /// </summary>
        internal ReplayServerConnection(String host, String[] parameters)
        {
            IPAddress address = null;
            try
            {
                address = IPAddress.Parse(host);
            }
            catch
            {
            }
            if (address == null)
            {
                address = Dns.Resolve(host).AddressList[0];
            }
            this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // The replay server is expected on this fixed port.
                this.socket.Connect(new IPEndPoint(address, 55555));
            }
            catch (Exception)
            {
                // Only for a loopback host: a local helper program is started, trying several
                // locations in turn, and the connect is retried once after a one-second wait.
                if (host.ToLower().Equals("localhost") || host.Equals("127.0.0.1"))
                {
                    try
                    {
                        System.Diagnostics.Process.Start("TestFramework.exe");
                    }
                    catch
                    {
                        try
                        {
                            System.Diagnostics.Process.Start("\\dev\\branches\\v7_beta\\TestFramework\\bin\\Debug\\TestFramework.exe");
                        }
                        catch
                        {
                            System.Diagnostics.Process.Start("\\dev\\trunk\\TestFramework\\bin\\Debug\\TestFramework.exe");
                        }
                    }
                    Thread.Sleep(1000);
                    this.socket.Connect(new IPEndPoint(address, 55555));
                }
            }
            this.parameters = parameters;
            
        }

        /// <summary>
        /// Sends a header with the trace parameters and the trace length, a blank line, then the
        /// whole trace file. It then reads reply lines until a "result:" line arrives, and the
        /// "ipaddress:" and "ipport:" values seen on the way become endPoint. The trace stream is
        /// closed in every case.
        /// </summary>
        internal void SendTrace(Stream trace)
        {
            StringBuilder traceParams;
            try
            {
                traceParams = new StringBuilder("SocketTraceParams=");
                foreach (string s in parameters)
                {
                    // Options starting with "server:" are left out; each remaining option is
                    // appended followed by ';'.
                    if (!s.ToLower().StartsWith("server:")) traceParams.Append(s).Append(";");
                }
                StringBuilder header = new StringBuilder();
                header.Append("SocketTraceParams: ").Append(traceParams.ToString()).Append("\r\n").Append("Content-Length: ").Append(trace.Length).Append("\r\n");
                header.Append("\r\n");

                this.socket.Send(System.Text.Encoding.ASCII.GetBytes(header.ToString()));

                // The whole trace is loaded into one array and sent after the header.
                byte[] content = new byte[trace.Length];
                trace.Read(content, 0, content.Length);
                this.socket.Send(content);

                string result = null;
                string ipAddress = null;
                int ipPort = 0;
                byte[] response = new byte[4096];
                while (result == null)
                {
                    int received = socket.Receive(response);
                    // A zero count means the server closed the connection; without this check the
                    // loop would never end.
                    if (received == 0) throw new Exception("Replay server closed the connection before sending a result.");
                    // Splitting on both '\r' and '\n' yields empty entries between them, which
                    // match no prefix and are ignored. Prefixes match case-insensitively, while
                    // values keep their case.
                    foreach (String responseLine in Encoding.ASCII.GetString(response, 0, received).Split("\r\n".ToCharArray()))
                    {
                        String lowerLine = responseLine.ToLower();
                        if (lowerLine.StartsWith("ipaddress:"))
                        {
                            ipAddress = responseLine.Substring("ipaddress:".Length).Trim();
                        }
                        else if (lowerLine.StartsWith("ipport:"))
                        {
                            ipPort = int.Parse(responseLine.Substring("ipport:".Length).Trim());
                        }
                        else if (lowerLine.StartsWith("result:"))
                        {
                            result = responseLine.Substring("result:".Length).Trim();
                        }
                    }
                }
                // Throws if the reply contained no ipaddress line before the result line.
                this.endPoint = new IPEndPoint(IPAddress.Parse(ipAddress), ipPort);
            }
            finally
            {
                if (trace != null)
                    try
                    {
                        trace.Close();
                    }
                    catch { }
            }
        }
    }

    internal class ReplaySocket : SocketWrapper
    {
        private IPEndPoint replayEndPoint;
        private IPEndPoint requestedEndPoint;

        internal ReplaySocket(SocketWrapper socket, ReplayServerConnection server) : base(socket)
        {
            // The endpoint comes from the most recent SendTrace reply on the shared server
            // connection, and is read once at construction.
            this.replayEndPoint = server.endPoint;
            
        }

        public override IAsyncResult BeginConnect(EndPoint remoteEndPoint, AsyncCallback callback, Object state)
        {
            this.requestedEndPoint = (IPEndPoint)remoteEndPoint;
            // The caller's endpoint is recorded, but the connection goes to the replay server's
            // endpoint. It uses SocketWrapper's own BeginConnect on the shared socket, not the
            // wrapped wrapper's override.
            return base.BeginConnect(this.replayEndPoint, callback, state);
        }

    }

    internal class ReplayChunk
    {
        /// <summary>
        /// 1 marks data from an EndReceive line; 2 marks any other chunk, such as sent data.
        /// </summary>
        internal int kind;
        internal byte[] data;
        internal ReplayChunk(int kind, byte[] data)
        {
            this.kind = kind;
            this.data = data;
        }
    }

    internal class LineReader
    {
        private Stream stream;
        
        internal LineReader(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// Reads one byte at a time so the stream stays positioned right after the line, which
        /// ReplayReader needs in order to read a following data chunk. Each byte becomes one char,
        /// so only single-byte text comes through as written.
        /// </summary>
        internal string ReadLine()
        {
            StringBuilder line = new StringBuilder();
            while (true)
            {
                int next = stream.ReadByte();
                if (next == -1)
                    return line.Length != 0 ? line.ToString() : null;
                // A carriage return ends the line, and the next byte, expected to be the line
                // feed, is discarded. At end of stream, a partial line is returned, or null when
                // nothing was read.
                if (next == 13)
                {
                    stream.ReadByte(); // swallow '\n'
                    return line.ToString();
                }
                line.Append((char)next);
            }
        }
    }

    internal class TraceReader
    {
        internal Stream stream;
        internal LineReader lineReader;
        
        internal TraceReader(Stream stream)
        {
            this.stream = stream;
            this.lineReader = new LineReader(stream);
        }

        internal void Close()
        {
            stream.Close();
        }

        internal static string GetValue(string key, string[] fields)
        {
            // Appending '=' keeps a key from matching a longer one: "Method" matches "Method=Send"
            // but not "MethodName=x". Returns the first match, or null if none.
            key += "=";
            foreach (String field in fields)
            {
                if (field.StartsWith(key))
                {
                    return field.Substring(key.Length);
                }
            }
            return null;
        }
    }

    internal class ReplayReader : TraceReader
    {
        /// <summary>
        /// Persists across ReadChunks calls, so one failed connect is tolerated per reader and the
        /// second one ends reading.
        /// </summary>
        bool firstFailedConnect = true;
        readonly char[] separators = "|".ToCharArray();

        internal ReplayReader(Stream stream) : base(stream)
        {
        }

        internal ArrayList ReadChunks()
        {
            ArrayList chunks = new ArrayList();
            while (true)
            {
                String line = lineReader.ReadLine();
                if (line == null)
                    break;
                String[] fields = line.Split(this.separators);
                String method = GetValue("Method", fields);
                String connectError = GetValue("Exception", fields);
                // A failed connect is one whose Exception field is present and is not the "null"
                // text TraceWriter writes on success.
                if ((method.Equals("Connect") || method.Equals("BeginConnect")) && connectError != null && !connectError.Equals("null"))
                {
                    if (!firstFailedConnect)
                        break;
                    firstFailedConnect = false;
                }
                string size = GetValue("DataChunkSize", fields);
                if (size != null)
                {
                    byte[] data = new byte[int.Parse(size)];
                    // Reads the logged size, then skips the two-byte line break that follows each
                    // chunk, leaving the stream at the next header line.
                    stream.Read(data, 0, data.Length);
                    stream.Seek(2, SeekOrigin.Current); // swallow '\r\n'
                    chunks.Add(new ReplayChunk("EndReceive".Equals(method) ? 1 : 2, data));
                }
            }
			// Reading ends at end of file or at a second failed connect, and the chunks come back
			// in file order.
			return chunks;
		}
	}
}

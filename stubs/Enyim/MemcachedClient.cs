// Stand-in for Enyim.Caching.MemcachedClient (EnyimMemcached): stores and reads string and byte[]
// values on the first configured memcached server over memcached's text protocol. As in Enyim, a
// server that can't be reached makes Get return null and Store return false; an invalid key throws.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Enyim.Caching.Configuration;
using Enyim.Caching.Memcached;

namespace Enyim.Caching
{
    public class MemcachedClient : IDisposable
    {
        // Item flags as Enyim's transcoder writes them: a string (TypeCode.String | 0x100) or raw bytes.
        private const uint StringFlag = 0x100 | (uint)TypeCode.String;
        private const uint RawDataFlag = 0xfa52;
        private const int Timeout = 10000;

        private readonly MemcachedClientConfiguration configuration;
        /// <summary>
        /// This stub keeps one connection and shares it across all calls. Enyim takes sockets from
        /// a pool for each server.
        /// </summary>
        private TcpClient connection;
        private Stream stream;

        public MemcachedClient(MemcachedClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public object Get(string key)
        {
            object value;
            return TryGet(key, out value) ? value : null;
        }

        public bool TryGet(string key, out object value)
        {
            value = null;
            CheckKey(key);
            try
            {
                Send("get " + key + "\r\n", null);
                string line = ReadLine();
                if (line == "END") return false;
                string[] header = line.Split(' ');
                if (header.Length < 4 || header[0] != "VALUE") throw new IOException("memcached answered: " + line);
                byte[] data = ReadBytes(int.Parse(header[3]));
                ReadLine();
                if (ReadLine() != "END") throw new IOException("memcached sent no END");
                value = uint.Parse(header[2]) == StringFlag ? (object)Encoding.UTF8.GetString(data) : data;
                return true;
            }
            catch (Exception e) when (e is IOException || e is SocketException)
            {
                Close();
                return false;
            }
        }

        public bool Store(StoreMode mode, string key, object value)
        {
            return Store(mode, key, value, 0);
        }

        public bool Store(StoreMode mode, string key, object value, TimeSpan validFor)
        {
            // memcached reads more than 30 days as an absolute Unix time.
            return Store(mode, key, value, validFor.TotalDays > 30 ? UnixTime(DateTime.Now + validFor) : (long)validFor.TotalSeconds);
        }

        public bool Store(StoreMode mode, string key, object value, DateTime expiresAt)
        {
            return Store(mode, key, value, UnixTime(expiresAt));
        }

        public void FlushAll()
        {
            try
            {
                Send("flush_all\r\n", null);
                ReadLine();
            }
            catch (Exception e) when (e is IOException || e is SocketException)
            {
                Close();
            }
        }

        public void Dispose()
        {
            Close();
        }

        private bool Store(StoreMode mode, string key, object value, long expires)
        {
            CheckKey(key);
            string text = value as string;
            byte[] data = text != null ? Encoding.UTF8.GetBytes(text) : value as byte[];
            // Any other value type throws here. Enyim's default transcoder also stores primitives
            // and serializable objects.
            if (data == null) throw new ArgumentException("Only string and byte[] values can be stored", "value");
            uint flags = text != null ? StringFlag : RawDataFlag;
            try
            {
                Send(mode.ToString().ToLowerInvariant() + " " + key + " " + flags + " " + expires + " " + data.Length + "\r\n", data);
                return ReadLine() == "STORED";
            }
            catch (Exception e) when (e is IOException || e is SocketException)
            {
                Close();
                return false;
            }
        }

        private static long UnixTime(DateTime time)
        {
            return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>As Enyim's key transformer: at most 250 characters, no spaces or control characters.</summary>
        private static void CheckKey(string key)
        {
            if (string.IsNullOrEmpty(key) || key.Length > 250) throw new ArgumentException("Key must be 1 to 250 characters long", "key");
            foreach (char c in key)
                if (c <= ' ') throw new ArgumentException("Keys cannot contain whitespace or control characters", "key");
        }

        private void Send(string command, byte[] data)
        {
            if (stream == null)
            {
                if (configuration.Servers.Count == 0) throw new IOException("No memcached server is configured");
                connection = new TcpClient { SendTimeout = Timeout, ReceiveTimeout = Timeout };
                // This stub uses only the first server, for every key and for FlushAll. Enyim
                // spreads keys over all configured servers with a node locator and flushes each of
                // them.
                connection.Connect(configuration.Servers[0]);
                stream = new BufferedStream(connection.GetStream());
            }
            byte[] head = Encoding.UTF8.GetBytes(command);
            stream.Write(head, 0, head.Length);
            if (data != null)
            {
                stream.Write(data, 0, data.Length);
                stream.Write(new byte[] { (byte)'\r', (byte)'\n' }, 0, 2);
            }
            stream.Flush();
        }

        private string ReadLine()
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != '\n')
            {
                if (b < 0) throw new IOException("memcached closed the connection");
                if (b != '\r') line.Append((char)b);
            }
            return line.ToString();
        }

        private byte[] ReadBytes(int count)
        {
            byte[] data = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(data, read, count - read)) <= 0) throw new IOException("memcached closed the connection");
            return data;
        }

        private void Close()
        {
            if (connection != null) connection.Close();
            connection = null;
            stream = null;
        }
    }
}

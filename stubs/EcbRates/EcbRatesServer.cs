// Stand-in for the European Central Bank's daily reference-rate feed
// (http://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml). It listens on 127.0.0.1 as the HTTP
// proxy the suite's proxy settings name, answers a GET of a URL ending in eurofxref-daily.xml with the
// rates file it was given, and any other request with 404. It forwards nothing.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EcbRates
{
    public class EcbRatesServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string ratesFile;
        private readonly Thread thread;

        public EcbRatesServer(int port, string ratesFile)
        {
            this.ratesFile = ratesFile;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>How many requests were answered so far.</summary>
        public int Requests { get; private set; }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine() ?? "";
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    string[] parts = requestLine.Split(' ');
                    bool rates = parts.Length > 1 && parts[0] == "GET" && parts[1].EndsWith("/eurofxref-daily.xml", StringComparison.Ordinal);
                    byte[] body = rates ? File.ReadAllBytes(ratesFile) : Encoding.ASCII.GetBytes("not found");
                    string head = (rates ? "HTTP/1.1 200 OK\r\nContent-Type: text/xml" : "HTTP/1.1 404 Not Found\r\nContent-Type: text/plain")
                        + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(body, 0, body.Length);
                    Requests++;
                    Console.WriteLine(requestLine + (rates ? " -> 200" : " -> 404"));
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}

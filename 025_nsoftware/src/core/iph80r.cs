/*
 * Manages one TCP client connection. Host names are resolved asynchronously into addresses,
 * StartConnect opens or adopts a socket and connects it, and received bytes land in a circular
 * buffer that ProcessReceived splits into lines, EOL-delimited records or fixed-size chunks.
 * Outcomes are reported through virtual hooks, which ForwardingSocketConnection forwards to an
 * iph80ch, while PendingSocketEvent holds one deferred event for that component. Every
 * asynchronous callback compares its AsyncState with the current socket or resolve token and drops
 * results from a replaced request. The address, port and host setters must run before connecting,
 * because they throw while a socket exists.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
namespace nsoftware.core
{
	internal class SocketConnection : iph80q
	{
		/// <summary>
		/// 0 when SetConnected waits for the connection and 1 when it returns at once;
		/// RaiseConnected and FailConnect branch on it.
		/// </summary>
		private int connectMode;
		internal bool extraFlag;
		internal iph80a2 firewall = null;
		protected internal iph80ca socket = null;
		/// <summary>
		/// Socket to adopt on the next StartConnect: an iph80ca is used as is, any other non-null
		/// object is wrapped, and null makes a fresh TCP socket.
		/// </summary>
		private object socketSource = null;
		/// <summary>
		/// A fresh object for each resolve request, passed as AsyncState; the callback ignores
		/// results whose state is no longer this token, so an older lookup cannot overwrite a newer
		/// host.
		/// </summary>
		private object remoteResolveToken = null;
		private IPAddress remoteAddress = null;
		private string remoteHost = "";
		private int remotePort = 0;
		private object localResolveToken = null;
		private IPAddress localAddress = null;
		private bool useIPv6 = false;
		private string localHost = "";
		private int localPort = 0;
		private int receiveBufferSize = 65536;
		private int sendBufferSize = 65536;
		private bool singleLineMode = false;
		private bool deliveryEnabled = true;
		private byte[] eolBytes = iph80q.b;
		private int maxLineLength = 2048;
		private int chunkLimit = 0;
		/// <summary>
		/// Set to 10 or 13 after ExtractLine ends a line on LF or CR, else -1; ProcessReceived then
		/// skips the partner byte of a CR LF or LF CR pair.
		/// </summary>
		private int lastLineTerminator = -1;
		private bool acceptData = true;
		private bool linger = true;
		private bool noDelay = false;
		private bool keepAlive = false;
		private bool blocking = true;
		private byte[] buffer = null;
		/// <summary>
		/// readPos is the first byte not yet delivered, scanPos marks how far the terminator search
		/// has got, and writePos is where the next receive writes; readPos equal to writePos means
		/// the buffer is empty.
		/// </summary>
		private int readPos = 0;
		private int scanPos = 0;
		private int writePos = 0;
		private int bytesSent = 0;
		/// <summary>
		/// True when no receive is outstanding; BeginReceive clears it, so at most one receive is
		/// posted at a time.
		/// </summary>
		internal bool receiveReady = false;
		/// <summary>
		/// Cleared while a send runs or is blocked; SendInternal refuses with 135 while it is
		/// false.
		/// </summary>
		private bool readyToSend = false;
		/// <summary>
		/// 0 means not connected, 1 connected, and 2 that the peer closed or a receive failed while
		/// buffered data is still being drained.
		/// </summary>
		private int state = 0;
		internal bool connectSynchronously = false;
		private AsyncCallback remoteResolveCallback = null;
		private AsyncCallback localResolveCallback = null;
		private AsyncCallback connectCallback = null;
		private AsyncCallback receiveCallback = null;
		private WaitCallback connectWorkItem = null;
		private WaitCallback writableWorkItem = null;
		private iph80di owner = null;
		/// <summary>
		/// Holds a receive error until the buffer is drained and ProcessReceived can report it with
		/// OnDisconnected.
		/// </summary>
		private iph80bd pendingError = null;
		internal SocketConnection(iph80di ownerComponent,Socket existingSocket,object context) : base(context)
		{
			owner = ownerComponent;
			socketSource = existingSocket;
			buffer = new byte[65537];
			// The delegates are built once here and reused for every asynchronous call.
			remoteResolveCallback = new AsyncCallback(OnRemoteHostResolved);
			localResolveCallback = new AsyncCallback(OnLocalHostResolved);
			connectCallback = new AsyncCallback(ConnectCompleted);
			receiveCallback = new AsyncCallback(OnReceived);
			connectWorkItem = new WaitCallback(ConnectWorkItem);
			writableWorkItem = new WaitCallback(WaitWritable);
		}
		internal void ResetSocket(object source)
		{
			// Closing through SetConnected raises OnDisconnected if a socket was open, and only
			// then is the new source stored for the next connect.
			SetConnected(false,false);
			socket = null;
			socketSource = source;
		}
		internal object GetSocketHandle()
		{
			return (object)socket != null ? socket.b : null;
		}
		internal iph80ca GetSocket()
		{
			return socket;
		}
		internal void SetRemoteHost(string host)
		{
			lock(t)
			{
				if ((object)socket == null)
				{
					// A new token invalidates any lookup still running for an earlier host.
					remoteResolveToken = new object();
					remoteAddress = null;
					remoteHost = (object)host != null ? host : "";
					if (remoteHost.Length == 0)
						return ;
					// A literal address needs no lookup.
					if (IPAddress.TryParse(remoteHost, out remoteAddress))
					{
						return ;
					}
					owner.ak();
					Dns.BeginResolve(remoteHost, remoteResolveCallback, remoteResolveToken);
					try
					{
						// Blocks until the callback supplies an address or an error lands in
						// owner.r; owner.c decides whether each pass calls br or ae(100).
						while ((object)remoteAddress == null && (object)owner.r == null)
						{
							if (owner.c > 0)
							{
								owner.br();
							}
							else
							{
								owner.ae(100);
							}
						}
					}
					catch(iph80bd ex)
					{
						if ((object)firewall == null)
							throw ex;
						remoteResolveToken = null;
						remoteAddress = IPAddress.Parse("127.0.0.1");
						owner.ak();
					}
				}
				else
				{
					throw new iph80bd((int)101,"Cannot change the RemoteHost at this time. A connection is in progress.");
				}
			}
		}
		internal void OnRemoteHostResolved(IAsyncResult result)
		{
			IPHostEntry entry;
			int index;
			lock(t)
			{
				if (result.AsyncState != remoteResolveToken)
					return ;
				try
				{
					entry = Dns.EndResolve(result);
					remoteAddress = entry.AddressList[0];
					for (index = 0; index < entry.AddressList.Length; index++)
					{
						if (entry.AddressList[index].AddressFamily == (useIPv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork))
						{
							remoteAddress = entry.AddressList[index];
							break;
						}
					}
				}
				catch(Exception ex)
				{
					owner.r = new iph80bd(ex);
				}
				iph80u.a(t);
				remoteResolveToken = null;
			}
		}
		internal void SetRemotePort(int port)
		{
			string message;
			lock(t)
			{
				if ((object)socket == null)
				{
					remotePort = port;
				}
				else
				{
					message = "Cannot change the RemotePort at this time. A connection is in progress.";
					throw new iph80bd((int)100,message);
				}
			}
		}
		internal string GetLocalHost()
		{
			lock(t)
			{
				// With a live socket, the bound local endpoint wins over the configured value;
				// with nothing configured, the machine's host name is returned.
				if (!((object)socket == null || (object)socket.bg() == null))
				{
					try
					{
						return ((IPEndPoint)socket.bg()).Address.ToString();
					}
					catch(Exception ex)
					{
						throw new iph80bd(ex);
					}
				}
				if (!(localHost.Length > 0))
				{
					return Dns.GetHostName();
				}
				return localHost;
			}
		}
		internal void SetUseIPv6(bool value)
		{
			useIPv6 = value;
		}
		internal bool GetUseIPv6()
		{
			return useIPv6;
		}
		internal void SetLocalHost(string host)
		{
			string message;
			lock(t)
			{
				if ((object)socket == null)
				{
					localAddress = null;
					localResolveToken = new object();
					localHost = (object)host != null ? host : "";
					if (localHost.Length == 0)
						return ;
					try
					{
						localAddress = IPAddress.Parse(localHost);
						return ;
					}
					catch(FormatException)
					{}
					// A string that does not parse as an address falls through to an asynchronous
					// lookup, waited for as in SetRemoteHost but only through owner.br and with no
					// firewall fallback.
					owner.ak();
					Dns.BeginResolve(localHost, localResolveCallback, localResolveToken);
					while ((object)localAddress == null && (object)owner.r == null)
					{
						owner.br();
					}
				}
				else
				{
					message = "Cannot change the LocalHost at this time. A connection is in progress.";
					throw new iph80bd((int)1119,message);
				}
			}
		}
		internal void OnLocalHostResolved(IAsyncResult result)
		{
			IPHostEntry entry;
			int index;
			lock(t)
			{
				if (result.AsyncState != localResolveToken)
					return ;
				try
				{
					entry = Dns.EndResolve(result);
					localAddress = entry.AddressList[0];
					for (index = 0; index < entry.AddressList.Length; index++)
					{
						if (entry.AddressList[index].AddressFamily == (useIPv6 ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork))
						{
							localAddress = entry.AddressList[index];
							break;
						}
					}
				}
				catch(Exception ex)
				{
					owner.r = new iph80bd(ex);
				}
				iph80u.a(t);
				localResolveToken = null;
			}
		}
		internal int GetLocalPort()
		{
			lock(t)
			{
				if (!((object)socket == null || (object)socket.bg() == null))
				{
					try
					{
						return ((IPEndPoint)socket.bg()).Port;
					}
					catch(Exception ex)
					{
						throw new iph80bd(ex);
					}
				}
				return localPort;
			}
		}
		internal void SetLocalPort(int port)
		{
			string message;
			lock(t)
			{
				if ((object)socket == null)
				{
					localPort = port;
				}
				else
				{
					message = "Cannot change the LocalPort at this time. A connection is in progress.";
					throw new iph80bd((int)106,message);
				}
			}
		}
		protected internal void SetMaxLineLength(int length)
		{
			lock(t)
			{
				maxLineLength = length;
				// A new limit may release data already buffered, so pending bytes are reprocessed
				// at once when delivery is allowed.
				if (acceptData && deliveryEnabled)
				{
					ProcessReceived();
				}
			}
		}
		protected internal void SetReceiveBufferSize(int size)
		{
			lock(t)
			{
				// A live socket gets the size at once when a9() is true, but only above 2048 bytes
				// and with errors ignored; the field is stored either way, and ApplySocketOptions
				// uses it for new sockets.
				if (!((object)socket == null) && socket.a9())
				{
					try
					{
						if (size > 2048)
							socket.bi(SocketOptionLevel.Socket,SocketOptionName.ReceiveBuffer,size);
					}
					catch
					{}
				}
				receiveBufferSize = size;
			}
		}
		protected internal int GetReceiveBufferSize()
		{
			lock(t)
			{
				return receiveBufferSize;
			}
		}
		protected internal void SetSendBufferSize(int size)
		{
			lock(t)
			{
				if (!((object)socket == null) && socket.a9())
				{
					try
					{
						if (size > 2048)
							socket.bi(SocketOptionLevel.Socket,SocketOptionName.SendBuffer,size);
					}
					catch
					{}
				}
				sendBufferSize = size;
			}
		}
		protected internal int GetSendBufferSize()
		{
			lock(t)
			{
				return sendBufferSize;
			}
		}
		internal void SetSingleLineMode(bool value)
		{
			lock(t)
			{
				singleLineMode = value;
				// Routed through SetEol so the buffer is reprocessed under the new mode.
				SetEol(eolBytes);
			}
		}
		protected internal void SetEol(byte[] eol)
		{
			lock(t)
			{
				eolBytes = eol;
				if (acceptData && deliveryEnabled)
				{
					ProcessReceived();
				}
			}
		}
		internal void SetLinger(bool value)
		{
			lock(t)
			{
				if (!((object)socket == null) && socket.a9())
				{
					try
					{
						// Linger stays enabled in both cases; the flag only chooses a 100 or 0
						// second timeout.
						socket.bj(SocketOptionLevel.Socket,SocketOptionName.Linger,new LingerOption(true,value ? 100 : 0));
					}
					catch
					{}
				}
				linger = value;
			}
		}
		internal bool GetLinger()
		{
			return linger;
		}
		internal void SetKeepAlive(bool value)
		{
			lock(t)
			{
				if (!((object)socket == null) && socket.a9())
				{
					try
					{
						socket.bi(SocketOptionLevel.Socket,SocketOptionName.KeepAlive,value ? 1 : 0);
					}
					catch
					{}
				}
				keepAlive = value;
			}
		}
		internal bool GetKeepAlive()
		{
			lock(t)
			{
				return keepAlive;
			}
		}
		internal void SetNoDelay(bool value)
		{
			lock(t)
			{
				if (!((object)socket == null) && socket.a9())
				{
					try
					{
						socket.bj(SocketOptionLevel.Tcp,SocketOptionName.NoDelay,value);
					}
					catch
					{}
				}
				noDelay = value;
			}
		}
		internal bool GetNoDelay()
		{
			lock(t)
			{
				return noDelay;
			}
		}
		internal void SetAcceptData(bool value)
		{
			lock(t)
			{
				acceptData = value;
				if (value && deliveryEnabled)
				{
					ProcessReceived();
				}
			}
		}
		internal void SetFirewall(string settings)
		{
			// Any previous firewall is disposed first; an empty settings string leaves no
			// firewall.
			if ((object)firewall == null)
			{
				if (settings.Length != 0)
					firewall = new iph80a2(settings);
			}
			else
			{
				firewall.Dispose();
				firewall = null;
				if (settings.Length != 0)
					firewall = new iph80a2(settings);
			}
		}
		internal bool IsConnected()
		{
			lock(t)
			{
				return state == 1;
			}
		}
		internal void SetConnected(bool connect, bool wait)
		{
			if (connect)
			{
				// Resetting readyToSend blocks sends until ConnectCompleted enables them again.
				connectMode = wait ? 0 : 1;
				readyToSend = false;
				try
				{
					StartConnect();
					if (connectMode == 0)
					{
						// In waiting mode the caller stays here until ConnectCompleted sets state
						// 1; if the socket is closed meanwhile, error 1120 is thrown.
						while (!IsConnected())
						{
							if ((object)socket == null)
							{
								throw new iph80bd((int)1120,"Connection dropped by remote host.");
							}
							owner.br();
						}
					}
				}
				catch(iph80bd ex)
				{
					// Any failure closes the socket before the error propagates.
					CloseSocket();
					throw ex;
				}
			}
			else
			{
				// Disconnecting with no socket does nothing and raises no event.
				if ((object)socket == null)
					return ;
				CloseSocket();
				OnDisconnected((iph80bd)null);
			}
		}
		internal void StartConnect()
		{
			// Clears the previous error and empties the buffer, since all three positions restart
			// at 0.
			owner.r = null;
			writePos = scanPos = readPos = 0;
			state = 0;
			// remoteAddress is only filled by SetRemoteHost, so that must have been called with a
			// resolvable host first.
			if ((object)remoteAddress == null)
			{
				throw new iph80bd((int)102,"The RemoteHost address is invalid.");
			}
			if ((object)localAddress == null)
			{
				localAddress = useIPv6 ? IPAddress.IPv6Any : IPAddress.Any;
			}
			if (socketSource is iph80ca)
			{
				socket = (iph80ca)socketSource;
			}
			else
			{
				if (socketSource != null)
				{
					socket = new iph80ca(socketSource);
				}
				else
				{
					// New sockets use the remote address's family, so an IPv6 remote gets an IPv6
					// socket.
					socket = new iph80ca((object)new Socket(remoteAddress.AddressFamily,SocketType.Stream,ProtocolType.Tcp),true);
					ApplySocketOptions(socket,false);
				}
			}
			if (firewall != null)
			{
				// The firewall may return a different iph80ca, and all later work uses that one.
				socket = firewall.a(socket);
			}
			// When a9() is already true, no bind or connect is issued. Instead, the completion is
			// fed to ConnectCompleted through an iph80ad carrying the socket as state, either
			// inline when connectSynchronously is set or from the thread pool.
			if (socket.a9())
			{
				IAsyncResult completed = new iph80ad((object)socket,true,true);
				if (connectSynchronously)
				{
					ConnectCompleted(completed);
				}
				else
				{
					ThreadPool.QueueUserWorkItem(connectWorkItem,completed);
				}
			}
			else
			{
				try
				{
					// Binds to localAddress and localPort (any address and port 0 unless set),
					// then starts an asynchronous connect whose state is this socket.
					socket.a7(new IPEndPoint(localAddress,localPort));
					EndPoint remoteEndPoint = new IPEndPoint(remoteAddress,remotePort);
					socket.bn(remoteEndPoint,connectCallback,socket);
				}
				catch(Exception ex)
				{
					socket = null;
					throw new iph80bd(ex);
				}
			}
		}
		internal void SetBlocking(bool value)
		{
			lock(t)
			{
				blocking = value;
				// While unconnected, the value is only stored; ConnectCompleted applies it.
				if (IsConnected())
				{
					socket.be(value);
				}
			}
		}
		internal bool GetBlocking()
		{
			lock(t)
			{
				return (object)socket != null ? socket.bd() : blocking;
			}
		}
		internal void ConnectWorkItem(object result)
		{
			ConnectCompleted((IAsyncResult)result);
		}
		internal void ConnectCompleted(IAsyncResult result)
		{
			lock(t)
			{
				// A completion for a socket that has since been closed or replaced is ignored.
				if (result.AsyncState != (object)socket)
					return ;
				try
				{
					if (!result.CompletedSynchronously)
					{
						try
						{
							socket.a8(result);
						}
						catch(Exception ex)
						{
							CloseSocket();
							FailConnect(ex is iph80bd ? (iph80bd)ex : new iph80bd(ex));
							return ;
						}
					}
					// The connected state and the send and receive flags are set before
					// RaiseConnected. Because its handlers may disconnect, the socket is checked
					// again before the first ProcessReceived, which also posts the first receive.
					if (socket.a9())
					{
						state = 1;
						socket.be(blocking);
						readyToSend = receiveReady = true;
						RaiseConnected();
						if (result.AsyncState != (object)socket)
						{
							return ;
						}
						ProcessReceived();
					}
					else
					{
						FailConnect(new iph80bd(700,"Connection failed."));
					}
				}
				catch
				{}
			}
		}
		/// <summary>
		/// Returns position plus offset, wrapped, if at least needed bytes lie between it and
		/// writePos, else -1; with needed 0 it always advances.
		/// </summary>
		private int AdvanceIfAvailable(int position,int offset,int needed)
		{
			int next = Wrap(position,offset);
			if (Wrap(writePos,-next) >= needed)
				return next;
			return -1;
		}
		/// <summary>
		/// Copies count bytes starting at readPos into target, in two pieces when the data wraps
		/// past the array end; readPos itself is not moved.
		/// </summary>
		internal void CopyFromBuffer(byte[] target,int count)
		{
			int remainder;
			if (writePos > readPos)
			{
				Array.Copy((Array)buffer,readPos,(Array)target,0,count);
			}
			else
			{
				if (readPos + count <= buffer.Length)
				{
					Array.Copy((Array)buffer,readPos,(Array)target,0,count);
				}
				else
				{
					Array.Copy((Array)buffer,readPos,(Array)target,0,buffer.Length - readPos);
					remainder = count - (buffer.Length - readPos);
					Array.Copy((Array)buffer,0,(Array)target,buffer.Length - readPos,remainder);
				}
			}
		}
		/// <summary>
		/// Adds offset modulo the buffer length and is correct for offsets no larger than the
		/// length. Wrap(writePos,-readPos) gives the bytes available: writePos 5 and readPos 65530
		/// give 5-65530+65537 = 12.
		/// </summary>
		internal int Wrap(int position,int offset)
		{
			int result = position + offset;
			if (result < 0)
				result += buffer.Length;
			else
			{
				if (result >= buffer.Length)
					result -= buffer.Length;
			}
			return result;
		}
		/// <summary>
		/// Searches from scanPos for eol and returns the bytes before it, leaving scanPos after the
		/// terminator; the caller then moves readPos there.
		/// </summary>
		private byte[] ExtractUntil(byte[] eol)
		{
			int next = scanPos;
			int step = 0;
			int eolLength = eol.Length;
			byte[] result = null;
			// The first pass uses step 0, so a position left over from an earlier call is checked
			// again, and a terminator split across two receives is found once its last byte
			// arrives.
			while ((next = AdvanceIfAvailable(scanPos,step,eolLength)) != -1)
			{
				scanPos = next;
				int pos = scanPos;
				int matched = 0;
				while (matched < eolLength && buffer[pos] == eol[matched])
				{
					pos = Wrap(pos,1);
					matched++;
				}
				if (matched == eolLength)
				{
					// With readPos 0, data "ab\r\n" and eol CR LF, the match is at 2, pos becomes
					// 4 and length is 4-0-2 = 2.
					int length = Wrap(pos,-readPos) - eolLength;
					result = new byte[length];
					CopyFromBuffer(result,length);
					scanPos = pos;
					break;
				}
				step = 1;
			}
			// Without a full match, scanPos stays at the last position that had eolLength bytes
			// after it, and null is returned.
			return result;
		}
		/// <summary>
		/// Returns the bytes before the first CR or LF, moves scanPos past that byte and records
		/// which byte ended the line.
		/// </summary>
		private byte[] ExtractLine()
		{
			int next = scanPos;
			int step = 0;
			byte[] result = null;
			while ((next = AdvanceIfAvailable(scanPos,step,1)) != -1)
			{
				scanPos = next;
				int value = buffer[scanPos];
				if (value == 10 || value == 13)
				{
					scanPos = Wrap(scanPos,1);
					// scanPos is already past the terminator, so one is subtracted to leave it
					// out.
					int length = Wrap(scanPos,-readPos) - 1;
					result = new byte[length];
					CopyFromBuffer(result,length);
					lastLineTerminator = value;
					break;
				}
				step = 1;
			}
			return result;
		}
		/// <summary>
		/// Once maxLineLength bytes are buffered (or chunkLimit, when positive and smaller),
		/// delivers exactly that many even without a terminator. With an empty EOL everything
		/// buffered goes out; otherwise it returns null to wait. For example, limit 2048 and 3000
		/// bytes lacking CR LF yield 2048 now and keep 952.
		/// </summary>
		internal byte[] ExtractChunk()
		{
			byte[] result;
			int size = maxLineLength;
			if (chunkLimit > 0)
			{
				size = Math.Min(chunkLimit,size);
			}
			if (Wrap(writePos,-readPos) >= size)
			{
				result = new byte[size];
				CopyFromBuffer(result,size);
				scanPos = Wrap(readPos,size);
				return result;
			}
			else if (eolBytes.Length == 0)
			{
				int available = Wrap(writePos,-readPos);
				result = new byte[available];
				CopyFromBuffer(result,available);
				scanPos = writePos;
				return result;
			}
			else
				return null;
		}
		internal void ProcessReceived()
		{
			// Nothing is delivered before the connection is up.
			if (state == 0)
			{
				return ;
			}
			object current = socket;
			// When owner.g is set, delivery runs only on that thread; other threads call iph80u.a
			// on the lock and leave.
			if ((object)owner.g != null && (object)Thread.CurrentThread != (object)owner.g)
			{
				iph80u.a(t);
				return ;
			}
			// Stops if an event handler closed or replaced the socket.
			while (current == (object)socket)
			{
				if (lastLineTerminator != -1)
				{
					if (scanPos == writePos)
					{
						break;
					}
					// lastLineTerminator is 10 or 13, so the sum is 23 only for a CR LF or LF CR
					// pair; the second byte is then skipped so it does not yield an empty line.
					// The loop waits until a byte after the terminator has arrived.
					if (lastLineTerminator + buffer[scanPos] == 23)
					{
						scanPos = AdvanceIfAvailable(scanPos,1,0);
						readPos = scanPos;
					}
					lastLineTerminator = -1;
					continue;
				}
				if (!acceptData || readPos == writePos)
				{
					break;
				}
				byte[] data;
				// Delivery is tried in this order: a CR or LF line in single-line mode, then the
				// EOL sequence, then a chunk; only lines and EOL records carry endOfLine true.
				if (singleLineMode)
				{
					data = ExtractLine();
					if (data != null)
					{
						readPos = scanPos;
						owner.m(data.Length);
						OnDataIn(data,true);
						continue;
					}
				}
				if (eolBytes.Length != 0)
				{
					data = ExtractUntil(eolBytes);
					if (data != null)
					{
						readPos = scanPos;
						owner.m(data.Length);
						OnDataIn(data,true);
						continue;
					}
				}
				data = ExtractChunk();
				if (data != null)
				{
					readPos = scanPos;
					owner.m(data.Length);
					OnDataIn(data,false);
					continue;
				}
				break;
			}
			// After draining, a connected socket posts the next receive, and a closed peer is
			// reported only once every buffered byte has been delivered.
			if (state == 1)
			{
				BeginReceive();
			}
			else
			{
				if (state == 2 && readPos == writePos)
				{
					CloseSocket();
					OnDisconnected(pendingError);
					pendingError = null;
				}
			}
		}
		/// <summary>
		/// Returns the contiguous free bytes from writePos: up to the array end when writePos &gt;=
		/// readPos (one less if readPos is 0), else up to one byte before readPos, so writePos
		/// never catches up with readPos. For example, readPos 0 and writePos 100 give 65436, while
		/// readPos 500 and writePos 100 give 399.
		/// </summary>
		internal int GetFreeSpace()
		{
			int free;
			if (writePos >= readPos)
			{
				free = buffer.Length - writePos;
				if (readPos == 0)
					free--;
			}
			else
				free = readPos - writePos - 1;
			return free;
		}
		internal void BeginReceive()
		{
			if (!receiveReady)
				return ;
			receiveReady = false;
			try
			{
				// The socket is passed as state so that OnReceived can recognise stale
				// completions.
				socket.ba(buffer,writePos,GetFreeSpace(),SocketFlags.None,receiveCallback,socket);
			}
			catch(Exception ex)
			{
				// A failed receive is reported, then the connection is closed, with errors while
				// closing ignored.
				OnError(new iph80bd(ex));
				try
				{
					SetConnected(false,false);
				}
				catch
				{}
			}
		}
		internal void OnReceived(IAsyncResult result)
		{
			int received;
			lock(t)
			{
				if (result.AsyncState != (object)socket)
				{
					return ;
				}
				received = 0;
				try
				{
					// An error leaves received at 0 and is kept in pendingError.
					received = socket.bb(result);
				}
				catch(Exception ex)
				{
					pendingError = ex is iph80bd ? (iph80bd)ex : new iph80bd(ex);
				}
				try
				{
					// Zero bytes means the peer closed or an error occurred; state 2 stops further
					// receives, and receiveReady stays false.
					if (received > 0)
					{
						writePos = Wrap(writePos,received);
						receiveReady = true;
					}
					else
					{
						state = 2;
					}
					ProcessReceived();
				}
				catch
				{}
			}
		}
		/// <summary>
		/// Shutdown is only issued when linger is set. Errors in shutdown and close are reported
		/// through OnError, not thrown, and state returns to 0 even when there is no socket.
		/// </summary>
		private void CloseSocket()
		{
			if ((object)socket != null)
			{
				try
				{
					if (linger)
					{
						socket.bl(SocketShutdown.Both);
					}
				}
				catch(Exception ex)
				{
					OnError(new iph80bd(ex));
				}
				try
				{
					socket.bk();
				}
				catch(Exception ex)
				{
					OnError(new iph80bd(ex));
				}
				socket = null;
			}
			state = 0;
		}
		internal int GetBytesSent()
		{
			return bytesSent;
		}
		internal void Send(byte[] data)
		{
			Send(data,0,data.Length);
		}
		internal void Send(byte[] data,int offset,int count)
		{
			lock(t)
			{
				if ((object)socket == null)
					throw new iph80bd((int)1117,"Action impossible while not connected.");
				try
				{
					SendInternal(data,offset,count,1);
				}
				catch(iph80bd ex)
				{
					// A would-block error (135) leaves the connection open; other errors close it
					// and raise OnDisconnected only when the socket exists and a9() is true.
					bool keepOpen = !(ex.b() != 135 && (object)socket != null) || !socket.a9();
					if (!keepOpen)
					{
						CloseSocket();
						OnDisconnected(ex);
					}
					throw ex;
				}
			}
		}
		/// <summary>
		/// In blocking mode, sends until count is used up; in non-blocking mode, stops after one
		/// call, so bytesSent may be less than count (10000 bytes with 4096 accepted returns
		/// bytesSent 4096). readyToSend is set again only when the loop ends this way.
		/// </summary>
		internal void SendInternal(byte[] data,int offset,int count,int mode)
		{
			iph80ca current;
			int sent;
			byte[] sentData;
			if (!readyToSend)
			{
				throw new iph80bd((int)135,"Operation would block.");
			}
			readyToSend = false;
			bytesSent = 0;
			if ((object)socket == null)
			{
				throw new iph80bd((int)1117,"Action impossible while not connected.");
			}
			current = socket;
			while (count > 0)
			{
				if ((object)current != (object)socket)
				{
					throw new iph80bd((int)1117,"Action impossible while not connected.");
				}
				try
				{
					sent = socket.bc(data,offset,count,SocketFlags.None);
					owner.m(bytesSent);
					// OnDataSent is raised only for modes other than 1, with a copy when only part
					// of the data was sent; Send uses mode 1.
					if (mode != 1)
					{
						if (sent < data.Length)
						{
							sentData = iph80dj.g(data,offset,sent);
						}
						else
						{
							sentData = data;
						}
						OnDataSent(sent,sentData);
					}
					bytesSent += sent;
					offset += sent;
					count -= sent;
					if (!blocking)
					{
						break;
					}
				}
				catch(Exception ex)
				{
					// 10035 is the Winsock would-block code: WaitWritable is queued to poll the
					// socket and raise OnReadyToSend, and the caller gets 135. Other errors
					// propagate with readyToSend left false.
					if (!((ex is SocketException) && ((SocketException)ex).ErrorCode == 10035))
					{
						throw new iph80bd(ex);
					}
					ThreadPool.QueueUserWorkItem(writableWorkItem,socket);
					throw new iph80bd((int)135,"Operation would block.");
				}
			}
			readyToSend = true;
		}
		/// <summary>
		/// Runs on a pool thread and polls without the lock, returning early if the socket is
		/// replaced; the final update and OnReadyToSend run under the lock after checking the
		/// socket again.
		/// </summary>
		private void WaitWritable(object target)
		{
			if ((object)socket == null || target != (object)socket)
				return ;
			while (!readyToSend)
			{
				try
				{
					readyToSend = socket.bh(10000,SelectMode.SelectWrite);
					owner.ae(1);
				}
				catch(Exception)
				{
					if (target != (object)socket)
						return ;
				}
			}
			lock(t)
			{
				if (target != (object)socket)
					return ;
				readyToSend = true;
				try
				{
					OnReadyToSend();
				}
				catch
				{}
			}
		}
		/// <summary>
		/// Does nothing when alreadyConfigured is true. Each option that cannot be set is read back
		/// into its field, so the getters report what the socket uses; buffer sizes are only set
		/// above 2048 bytes.
		/// </summary>
		internal void ApplySocketOptions(iph80ca target,bool alreadyConfigured)
		{
			if (!alreadyConfigured)
			{
				try
				{
					target.bi(SocketOptionLevel.Tcp,SocketOptionName.NoDelay,1);
				}
				catch
				{}
				try
				{
					target.bi(SocketOptionLevel.Socket,SocketOptionName.KeepAlive,keepAlive ? 1 : 0);
				}
				catch
				{
					try
					{
						keepAlive = (bool)target.bf(SocketOptionLevel.Socket,SocketOptionName.KeepAlive);
					}
					catch
					{}
				}
				try
				{
					if (receiveBufferSize > 2048)
						target.bi(SocketOptionLevel.Socket,SocketOptionName.ReceiveBuffer,receiveBufferSize);
				}
				catch
				{
					try
					{
						receiveBufferSize = (int)target.bf(SocketOptionLevel.Socket,SocketOptionName.ReceiveBuffer);
					}
					catch
					{}
				}
				try
				{
					if (sendBufferSize > 2048)
						target.bi(SocketOptionLevel.Socket,SocketOptionName.SendBuffer,sendBufferSize);
				}
				catch
				{
					try
					{
						sendBufferSize = (int)target.bf(SocketOptionLevel.Socket,SocketOptionName.SendBuffer);
					}
					catch
					{}
				}
				try
				{
					if (noDelay)
						target.bj(SocketOptionLevel.Tcp,SocketOptionName.NoDelay,true);
				}
				catch
				{
					try
					{
						noDelay = (bool)target.bf(SocketOptionLevel.Tcp,SocketOptionName.NoDelay);
					}
					catch
					{}
				}
				try
				{
					if (keepAlive)
						target.bi(SocketOptionLevel.Tcp,SocketOptionName.KeepAlive,1);
				}
				catch
				{
					try
					{
						keepAlive = (int)target.bf(SocketOptionLevel.Tcp,SocketOptionName.KeepAlive) == 1;
					}
					catch
					{}
				}
				try
				{
					target.bj(SocketOptionLevel.Socket,SocketOptionName.Linger,new LingerOption(true,linger ? 100 : 0));
				}
				catch
				{
					try
					{
						linger = (bool)target.bf(SocketOptionLevel.Socket,SocketOptionName.Linger);
					}
					catch
					{}
				}
			}
		}
		/// <summary>
		/// In waiting mode, iph80u.a is called on the lock first; OnReadyToSend follows only if
		/// OnConnected left the socket open.
		/// </summary>
		internal void RaiseConnected()
		{
			if (connectMode == 0)
			{
				iph80u.a(t);
			}
			owner.m(0);
			OnConnected((iph80bd)null);
			if ((object)socket != null)
			{
				OnReadyToSend();
			}
		}
		/// <summary>
		/// In waiting mode only the first error is kept in owner.r; OnConnected receives the error
		/// in both modes.
		/// </summary>
		internal void FailConnect(iph80bd error)
		{
			if (connectMode == 0)
			{
				if ((object)owner.r == null)
					owner.r = error;
			}
			OnConnected(error);
			iph80u.a(t);
		}
		/// <summary>
		/// Hooks for subclasses; the base versions do nothing.
		/// </summary>
		public virtual void OnConnected(iph80bd error)
		{}
		public virtual void OnDisconnected(iph80bd error)
		{}
		public virtual void OnDataIn(byte[] data,bool endOfLine)
		{}
		public virtual void OnError(iph80bd error)
		{}
		public virtual void OnReadyToSend()
		{}
		public virtual void OnDataSent(int count,byte[] data)
		{}
	}
	/// <summary>
	/// Sends each connection hook to the matching method of the iph80ch given at construction.
	/// </summary>
	internal class ForwardingSocketConnection : SocketConnection
	{
		private iph80ch target;
		public ForwardingSocketConnection(iph80ch ownerComponent,Socket existingSocket,object context) : base(ownerComponent,existingSocket,context)
		{
			target = ownerComponent;
		}
		public override void OnConnected(iph80bd error)
		{
			target.g(error);
		}
		public override void OnDisconnected(iph80bd error)
		{
			target.e(error);
		}
		public override void OnDataIn(byte[] data,bool endOfLine)
		{
			target.d(data,endOfLine);
		}
		public override void OnError(iph80bd error)
		{
			target.c(error);
		}
		public override void OnReadyToSend()
		{
			target.bk();
		}
		public override void OnDataSent(int count,byte[] data)
		{
			target.a(count,data);
		}
	}
	/// <summary>
	/// Holds at most one deferred event for an iph80ch, and each setter replaces whatever was
	/// pending.
	/// </summary>
	internal class PendingSocketEvent
	{
		private iph80ch target;
		private int kind;
		private iph80bd error;
		private string text;
		internal PendingSocketEvent(iph80ch ownerComponent)
		{
			target = ownerComponent;
		}
		internal void SetConnectionStatus(iph80bd value)
		{
			kind = 4;
			error = value;
		}
		internal void SetStatusMessage(string message,iph80bd value)
		{
			kind = 7;
			text = message;
			error = value;
		}
		internal void SetDisconnected(iph80bd value)
		{
			kind = 5;
			error = value;
		}
		/// <summary>
		/// kind is cleared before dispatch, so a handler can queue a new event, and an empty holder
		/// fires nothing.
		/// </summary>
		internal void Fire()
		{
			int current = kind;
			kind = 0;
			switch (current)
			{
				case 4:
					target.f(error);
					break;
				case 7:
					target.a(text,error);
					break;
				case 5:
					target.d(error);
					break;
			}
		}
		internal bool IsEmpty()
		{
			return kind == 0;
		}
	}
}

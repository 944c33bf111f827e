/*
 * Implements the client side of an SSH binary packet layer with channel handling on top of a
 * socket connection. Outgoing messages are built with b(byte) and sent through b(iph80d), which
 * optionally compresses the payload, then pads it, attaches a MAC and encrypts it. Incoming bytes
 * arrive in bm, which reassembles packets across calls with a small state machine, checks the MAC,
 * padding and zlib header, and hands each packet to t; packets that t does not handle are queued
 * for at and c. z resets the session and runs the version exchange and then key exchange; au
 * negotiates algorithms, and a(iph80b) and b(iph80b) install the negotiated cipher, MAC and
 * compression. Waiting loops and queue access share the lock on base.t, and bm signals that object
 * after each packet.
 */
using nsoftware.core.j2cs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;

namespace nsoftware.core
{
	abstract class iph80df : iph80ch
	{
		#region Fields
		/// <summary>
		/// Holds packets that t did not consume; at waits on it and removes from the front.
		/// </summary>
		private iph80n packetQueue = new iph80n();

		protected internal string d = null;
		protected internal string e = "";
		/// <summary>
		/// Open channels keyed by the decimal string of their local id; an entry is added only
		/// after the server confirms the open.
		/// </summary>
		protected internal Hashtable f = new Hashtable();
		/// <summary>
		/// Last local channel id handed out; a(string, Object[]) starts its search for a free id
		/// here.
		/// </summary>
		protected internal int qu = 0;
		protected internal iph80cj qv = null;
		/// <summary>
		/// Set outside this class while key exchange runs; aq waits for i after calling r and for j
		/// after calling s.
		/// </summary>
		protected internal bool i = false;
		protected internal bool j = false;
		protected internal iph80b k = null;
		protected internal iph80b l = null;

		/// <summary>
		/// Local preference lists; each is sent in the algorithm negotiation message and matched
		/// against the server's lists in order.
		/// </summary>
		private string[] keyExchangeAlgorithms = new string[] { iph80bb.b, iph80bb.c };
		private string[] hostKeyAlgorithms = new string[] { iph80bb.m, iph80bb.n };
		private string[] encryptionAlgorithms = new string[] { iph80bb.d, iph80bb.e, iph80bb.f, iph80bb.g };
		private string[] macAlgorithms = new string[] { iph80bb.j, iph80bb.i, iph80bb.k, iph80bb.l };
		private string[] compressionAlgorithms = new string[] { iph80bb.a };

		private iph80f clientKey = null;

		static byte[] zlibHeader = new byte[] { 120, 156 };
		/// <summary>
		/// Stays null if creation throws, because the static constructor swallows the exception.
		/// </summary>
		static protected internal RandomNumberGenerator qs = null;

		private ICryptoTransform encryptor = null;
		private ICryptoTransform decryptor = null;

		private int encryptBlockSize = 0;
		private int decryptBlockSize = 0;

		/// <summary>
		/// Holds one inbound packet at a time, so it also sets the upper limit on packet length
		/// accepted by bm.
		/// </summary>
		private byte[] receiveBuffer = new byte[65536];

		/// <summary>
		/// 0 starts a packet, 1 reads the first cipher block, 2 reads the rest of the packet, 3
		/// reads the MAC and processes the packet; the state survives across bm calls.
		/// </summary>
		private int receiveState = 0;
		private int packetLength = 0;
		private int receivedCount = 0;
		private int decryptedCount = 0;

		private KeyedHashAlgorithm outgoingMac = null;
		private KeyedHashAlgorithm incomingMac = null;

		private int outgoingMacLength = 0;
		private int incomingMacLength = 0;
		/// <summary>
		/// Resized to the incoming MAC length by b(iph80b); before that it is iph80q.b.
		/// </summary>
		private byte[] receivedMac = iph80q.b;

		private int receivedMacCount = 0;

		/// <summary>
		/// Per-direction packet counters; each one is fed into the MAC of its packet as a 4-byte
		/// value.
		/// </summary>
		private int outgoingSequence = 0;
		private int incomingSequence = 0;

		private iph80bi compressor = null;
		private iph80a compressedOutput = null;
		private byte[] compressBuffer = null;

		private iph80cm decompressor = null;
		private iph80a decompressedOutput = null;
		private byte[] decompressBuffer = null;
		/// <summary>
		/// The zlib stream header only appears at the start of the first compressed inbound
		/// payload, so it is checked once per keyset.
		/// </summary>
		private bool zlibHeaderRead = false;
		#endregion

		#region Methods
		/// <summary>
		/// Creates the shared random generator once for all instances.
		/// </summary>
		static iph80df()
		{
			try
			{
				qs = RandomNumberGenerator.Create();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Calls m(false) and k(false) on the base, then lets the subclass run its setup through p.
		/// </summary>
		public iph80df (Object A_0, Socket A_1, Object A_2) : base(A_0, A_1, A_2)
		{
			m(false);
			k(false);
			p();
		}

		protected internal abstract void p();

		protected internal abstract void r();

		protected internal abstract void s();

		protected internal abstract string q(string[] A_0, string[] A_1);

		protected internal abstract void v(iph80ao A_0);

		protected internal abstract void w(iph80ao A_0, iph80d A_1);

		protected internal abstract void x(iph80ao A_0, string A_1, bool A_2, iph80d A_3);

		protected internal abstract void y(string A_0);
		
		public string av() {
			return bd();
		}

		public int ax() {
			return bh();
		}

		public string a1()
		{
			return iph80dj.a(",", compressionAlgorithms);
		}

		public string ao()
		{
			return iph80dj.a(",", encryptionAlgorithms);
		}

		public string @as()
		{
			return iph80dj.a(",", keyExchangeAlgorithms);
		}

		public string ay()
		{
			return iph80dj.a(",", macAlgorithms);
		}

		public string ar()
		{
			return iph80dj.a(",", hostKeyAlgorithms);
		}

		public iph80f aw()
		{
			return clientKey;
		}

		public Hashtable ap()
		{
			return f;
		}

		public void u(string A_0)
		{
			ab(A_0);
		}

		public void h(int A_0)
		{
			l(A_0);
		}

		/// <summary>
		/// The algorithm setters split a comma-separated list; the new list is used by the next
		/// negotiation, not the current one.
		/// </summary>
		public void p(string A_0)
		{
			compressionAlgorithms = iph80dj.a(A_0, ",", true);
		}

		public void z(string A_0)
		{
			encryptionAlgorithms = iph80dj.a(A_0, ",", true);
		}

		public void w(string A_0)
		{
			keyExchangeAlgorithms = iph80dj.a(A_0, ",", true);
		}

		public void r(string A_0)
		{
			macAlgorithms = iph80dj.a(A_0, ",", true);
		}

		public void x(string A_0)
		{
			hostKeyAlgorithms = iph80dj.a(A_0, ",", true);
		}

		public void b(iph80f A_0)
		{
			clientKey = A_0;
		}

		/// <summary>
		/// Handles only the "X" setting here: depending on A_0.a(), it returns qv.c() or passes
		/// A_0.c() to qv.a and returns iph80q.ho; any other name goes to the base class.
		/// </summary>
		protected internal override string bo(iph80de A_0)
		{
			if (A_0.a("X"))
			{
				if (A_0.a())
				{
					return qv.c();
				}
				qv.a(A_0.c());
			}
			else
			{
				return base.bo(A_0);
			}

			return iph80q.ho;
		}

		/// <summary>
		/// Starts a packet with a 4-byte length placeholder and a padding-length placeholder, then
		/// the message type; b(iph80d) fills in the placeholders just before sending.
		/// </summary>
		protected internal iph80d b(byte A_0)
		{
			iph80d packet = new iph80d();
			packet.d(0);
			packet.b(0);
			packet.a(A_0);
			return packet;
		}

		/// <summary>
		/// Turns a built packet into wire bytes and writes them to base.p; the order is fixed:
		/// compress, pad, MAC over plaintext, then encrypt the packet but not the MAC.
		/// </summary>
		protected internal void b(iph80d A_0)
		{
			try
			{
				if (compressor != null)
				{
					// Compresses everything after the 5-byte header, then rebuilds a packet around
					// the compressed bytes.
					byte[] airBytes = A_0.h(5);

					compressor.a(airBytes);

					int Result;
					do
					{
						compressor.c();

						Result = compressor.c(this.compressBuffer, 0, this.compressBuffer.Length);

						this.compressedOutput.at(this.compressBuffer, 0, Result);
					} while (compressor.e());

					// The final call flushes what the loop left buffered, so every packet's
					// compressed data can be decoded on its own when it arrives.
					Result = compressor.a(this.compressBuffer, 0, this.compressBuffer.Length);

					this.compressedOutput.at(this.compressBuffer, 0, Result);

					byte[] newPacketData = this.compressedOutput.a();
					// compressedOutput is reset after each packet; the zlib header written by
					// a(iph80b) therefore goes out only with the first compressed packet.
					this.compressedOutput.b();

					A_0 = new iph80d();
					A_0.d(0);
					A_0.b(0);
					A_0.a(newPacketData);
				}

				int payloadLength = A_0.h();
				// Total size is the current length plus at least 4 bytes of padding, at least 16,
				// rounded to the cipher block size; for example, a length of 21 with block size 8
				// gives max(25, 16) = 25, rounded to 32, so 11 bytes of padding.
				int paddedLength = iph80dj.a(Math.Max(payloadLength + 4, 16), encryptBlockSize);
				int paddingLength = paddedLength - payloadLength;
				// The length field excludes itself, so it is the padded size minus 4 (28 in the
				// example above).
				A_0.a(0, paddedLength - 4);
				A_0.a(4, (byte)paddingLength);
				A_0.i(paddingLength);

				byte[] buffer = new byte[paddedLength + outgoingMacLength];
				Array.Copy(A_0.j(), 0, buffer, 0, paddedLength);

				// The MAC covers the sequence number followed by the unencrypted padded packet and
				// is written after it in the same buffer.
				if (outgoingMac != null)
				{
					outgoingMac.Initialize();
					byte[] sequenceBytes = iph80dj.a(outgoingSequence);
					outgoingMac.TransformBlock(sequenceBytes, 0, sequenceBytes.Length, sequenceBytes, 0);
					outgoingMac.TransformBlock(buffer, 0, paddedLength, buffer, 0);
					outgoingMac.TransformFinalBlock(new byte[0], 0, 0);
					Array.Copy(iph80b9.a(outgoingMac), 0, buffer, paddedLength, outgoingMacLength);
				}

				// Only the first paddedLength bytes are encrypted; the MAC that follows goes out
				// in clear.
				if (encryptor != null)
				{
					encryptor.TransformBlock(buffer, 0, paddedLength, buffer, 0);
				}

				base.p.a(buffer, 0, paddedLength + outgoingMacLength);
			}
			catch (Exception x)
			{
				string message = "Error encrypting packet: " + iph80bd.a(x);
				throw new iph80bd(1014, message);
			}
			finally
			{
				// The sequence number advances even when sending fails, so it keeps counting every
				// packet attempted.
				outgoingSequence++;
			}
		}

		/// <summary>
		/// Blocks under base.t until a queued packet exists, pumping input through br, and throws
		/// 1001 if the connection drops while waiting.
		/// </summary>
		protected internal iph80d at()
		{
			lock (base.t)
			{
				while (packetQueue.a() == 0)
				{
					br();
					if (!ba())
					{
						string message = "Encountered error while waiting for packet: remote end disconnected.";
						throw new iph80bd(1001, message);
					}
				}

				try
				{
					return (iph80d)packetQueue.b(0);
				}
				finally
				{
					// Removes the packet in finally so the returned packet is dequeued exactly
					// once.
					packetQueue.a(0);
				}
			}
		}

		/// <summary>
		/// Checks a server signature over qv.d(): both the key blob and the signature blob must
		/// name the negotiated host key algorithm e, or 1010 is thrown.
		/// </summary>
		protected internal bool a(byte[] A_0, byte[] A_1)
		{
			iph80d keyBlob = new iph80d(A_0);
			string algorithm;
			iph80d signatureBlob = new iph80d(A_1);

			algorithm = keyBlob.b();
			if (!e.Equals(algorithm))
			{
				string message = "Cannot verify signature: found unexpected public key algorithm \"" + algorithm + "\" while parsing key blob.";
				throw new iph80bd(1010, message);
			}

			algorithm = signatureBlob.b();
			if (!e.Equals(algorithm))
			{
				string message = "Cannot verify signature: found unexpected public key algorithm \"" + algorithm + "\" while parsing signature blob.";
				throw new iph80bd(1010, message);
			}

			bool verified = false;
			byte[] signature = signatureBlob.g();

			try
			{
				// The RSA key blob carries two values after the name and the DSA blob four, read
				// in that order; any other value of e leaves verified false.
				if (e.Equals(iph80bb.m))
				{
					iph80c0 rsa = new iph80c0();
					iph80a6 rsaKey = new iph80a6();
					rsaKey.a = keyBlob.g();
					rsaKey.b = keyBlob.g();
					rsa.ax(rsaKey);
					verified = rsa.a(qv.d(), "SHA1", signature);
				}
				else if (e.Equals(iph80bb.n))
				{
					iph80bn dsa = new iph80bn();
					iph80cq dsaKey = new iph80cq();
					dsaKey.a = keyBlob.g();
					dsaKey.b = keyBlob.g();
					dsaKey.c = keyBlob.g();
					dsaKey.d = keyBlob.g();
					dsa.n(dsaKey);
					verified = dsa.a(qv.d(), signature);
				}
			}
			catch (CryptographicException)
			{
				verified = false;
			}

			return verified;
		}

		/// <summary>
		/// Signs qv.d() followed by the packet body after its 5-byte header with the given RSA key
		/// and SHA1, then appends the signature blob to A_0.
		/// </summary>
		protected internal void a(iph80d A_0, iph80a6 A_1)
		{
			try
			{
				iph80c0 rsa = new iph80c0();
				rsa.ax(A_1);

				iph80d data = new iph80d();
				data.b(qv.d());
				data.a(A_0.h(5));

				byte[] signature = rsa.a(data.j(), "SHA1");
				int offset = 0;

				// A leading zero byte of the signature is left out of the blob.
				if (signature[0] == 0)
				{
					offset++;
				}

				iph80d signatureBlob = new iph80d();
				signatureBlob.a(iph80bb.m);
				signatureBlob.b(signature, offset, signature.Length - offset);
				A_0.b(signatureBlob.j());
			}
			catch (CryptographicException x)
			{
				string message = "Cannot sign data: " + iph80bd.a(x);
				throw new iph80bd(1013, message);
			}
		}

		/// <summary>
		/// Sends A_3 bytes from A_1 starting at A_2 as channel data messages, never sending more
		/// than the channel's e() allows at that moment.
		/// </summary>
		protected internal void a(iph80ao A_0, byte[] A_1, int A_2, int A_3)
		{
			lock (base.t)
			{
				for (int sent = 0; sent < A_3; )
				{
					// A window of zero means nothing may be sent; input is pumped until a window
					// adjust raises it or the link drops.
					while (A_0.e() == 0)
					{
						br();
						if (!ba())
						{
							string message = "Cannot send channel data: remote end disconnected before adjusting window.";
							throw new iph80bd(1001, message);
						}
					}

					// Each chunk is limited by remaining bytes, the channel's h() minus 48 for
					// header room, and the window; for example, 100000 left, h() 32768, window
					// 20000 gives 20000.
					int chunk = Math.Min(A_3 - sent, A_0.h() - 48);
					chunk = Math.Min(chunk, A_0.e());

					iph80d packet = b(94);
					packet.d(A_0.d());
					packet.b(A_1, A_2 + sent, chunk);
					b(packet);

					// Charges the sent bytes to the channel so the next pass sees the smaller
					// window.
					A_0.a(chunk);

					sent += chunk;
				}
			}
		}

		/// <summary>
		/// Takes packets from the queue until one has a type listed in A_0; packets of other types
		/// taken meanwhile are not kept.
		/// </summary>
		protected internal iph80d c(byte[] A_0)
		{
			bool waiting = true;
			iph80d packet = null;

			while (waiting)
			{
				packet = at();

				if (packet != null)
				{
					for (int index = 0; waiting && index < A_0.Length; index++)
					{
						waiting = c(packet) != A_0[index];
					}

					if (!waiting)
					{
						// The matching packet is also offered to t, so channel-level effects of a
						// reply still happen.
						t(packet);
					}
				}
			}

			return packet;
		}

		protected internal iph80d a(iph80d A_0, byte A_1)
		{
			return a(A_0, new byte[] { A_1 });
		}

		/// <summary>
		/// Holds base.t across send and wait so no other thread can take the reply first.
		/// </summary>
		protected internal iph80d a(iph80d A_0, byte[] A_1)
		{
			lock (base.t)
			{
				b(A_0);
				return c(A_1);
			}
		}

		/// <summary>
		/// Resets all session state, including 8-byte initial block sizes, channel ids and both
		/// queues, then runs the version exchange and key exchange in that order.
		/// </summary>
		protected internal virtual void z()
		{
			k = new iph80b();
			l = new iph80b();
			encryptBlockSize = decryptBlockSize = 8;
			qv.b();
			qu = 0;
			f.Clear();
			packetQueue.Clear();

			am();
			aq();
		}

		/// <summary>
		/// Sends the local version line and then waits until bm has taken the remote version line.
		/// </summary>
		protected internal void am()
		{
			qv.a3(d);
			y("Sending local version: \"" + d + "\".");

			d(iph80dj.d(d + iph80q.g));

			// Puts the base into version-line mode; bm then receives the next line with A_1 true
			// and calls f(false), which ends the loop below.
			f(true);
			k(true);

			while (bl())
			{
				br();

				if (!ba())
				{
					string message = "Remote end disconnected before sending the SSH version string.";
					throw new iph80bd(1001, message);
				}
			}
		}

		/// <summary>
		/// Runs one full key exchange under base.t: algorithm negotiation first, then the subclass
		/// steps r and s, each followed by a wait on its completion flag.
		/// </summary>
		protected internal void aq()
		{
			lock (base.t)
			{
				y("Beginning key exchange.");

				i = j = false;

				au();

				r();
				while (!i)
				{
					br();
					if (!i && !ba())
					{
						string message = "Remote end disconnected during key exchange.";
						throw new iph80bd(1001, message);
					}
				}
				s();
				while (!j)
				{
					br();
					if (!j && !ba())
					{
						string message = "Remote end disconnected during key exchange.";
						throw new iph80bd(1001, message);
					}
				}

				y("Key exchange complete.");
			}
		}

		/// <summary>
		/// Sends the local algorithm negotiation message (20), waits for the server's, and picks
		/// one algorithm per slot.
		/// </summary>
		protected internal void au()
		{
			y("Preparing algorithm negotiation.");

			iph80d packet = b(20);

			// Reserves the 16-byte cookie that precedes the name-lists.
			packet.i(16);

			/* key exchange algos */
			packet.a(iph80dj.a(keyExchangeAlgorithms, ","));

			/* host key algos */
			packet.a(iph80dj.a(hostKeyAlgorithms, ","));

			/* encryption algos client to server */
			packet.a(iph80dj.a(encryptionAlgorithms, ","));

			/* encryption algos server to client */
			packet.a(iph80dj.a(encryptionAlgorithms, ","));

			/* mac algos client to server */
			packet.a(iph80dj.a(macAlgorithms, ","));

			/* mac algos server to client */
			packet.a(iph80dj.a(macAlgorithms, ","));

			/* compression algos client to server */
			packet.a(iph80dj.a(compressionAlgorithms, ","));

			/* compression algos server to client */
			packet.a(iph80dj.a(compressionAlgorithms, ","));

			/* languages client to server */
			packet.a("");

			/* languages server to client */
			packet.a("");

			/* guessed packet follows */
			packet.a(false);

			/* reserved for future use */
			packet.b(iph80q.b);

			// The local payload after the 5-byte header and the raw remote packet are both given
			// to qv.
			qv.a5(packet.h(5));

			y("Sending local enabled algorithm list.");
			packet = a(packet, 20);

			y("Reading remote enabled algorithm list.");

			qv.a6(packet.j());

			// Skips 16 bytes before reading the server's name-lists, which come in the same order
			// as the ones sent above.
			packet.e(16);
			qv.b(NegotiateAlgorithm(keyExchangeAlgorithms, iph80dj.c(packet.b(), ","), "key exchange"));
			e = NegotiateAlgorithm(hostKeyAlgorithms, iph80dj.c(packet.b(), ","), "server host key");
			k.a = NegotiateAlgorithm(encryptionAlgorithms, iph80dj.c(packet.b(), ","), "client encryption");
			l.a = NegotiateAlgorithm(encryptionAlgorithms, iph80dj.c(packet.b(), ","), "server encryption");
			k.d = NegotiateAlgorithm(macAlgorithms, iph80dj.c(packet.b(), ","), "client MAC");
			l.d = NegotiateAlgorithm(macAlgorithms, iph80dj.c(packet.b(), ","), "server MAC");
			k.f = NegotiateAlgorithm(compressionAlgorithms, iph80dj.c(packet.b(), ","), "client compression");
			l.f = NegotiateAlgorithm(compressionAlgorithms, iph80dj.c(packet.b(), ","), "server compression");
			packet.b();
			packet.b();
			
			// A set first-packet-follows flag is refused with 1004, because only one reply is
			// expected per message here.
			if (packet.c())
			{
				string message = "Guessed packets are unsupported.";
				throw new iph80bd(1004, message);
			}

			y("Algorithm negotiation complete.");
		}

		/// <summary>
		/// Installs the outgoing keyset: cipher chosen by name prefix, CBC with no padding
		/// (b(iph80d) pads), MAC keyed from A_0.e, and zlib state when negotiated.
		/// </summary>
		protected internal void a(iph80b A_0)
		{
			try
			{
				SymmetricAlgorithm cipher = null;

				if (A_0.a.StartsWith("aes"))
					cipher = new iph80c7();

				if (A_0.a.StartsWith("3des"))
					cipher = new TripleDESCryptoServiceProvider();

				iph80b9.a(cipher, CipherMode.CBC);
				iph80b9.a(cipher, PaddingMode.None);

				encryptor = cipher.CreateEncryptor(A_0.b, A_0.c);
				encryptBlockSize = iph80b9.a(encryptor);

				if (A_0.d.Equals("none"))
				{
					outgoingMac = null;
					outgoingMacLength = 0;
				}
				else
				{
					if (A_0.d.StartsWith("hmac-sha1"))
					{
						outgoingMac = new HMACSHA1(A_0.e);
					}
					else if (A_0.d.StartsWith("hmac-md5"))
					{
						outgoingMac = new iph80az(A_0.e);
					}

					// A "-96" suffix truncates the MAC to 96 / 8 = 12 bytes; otherwise the full
					// length reported by iph80b9.b, in bits, divided by 8 is used.
					outgoingMacLength = (A_0.d.EndsWith("-96") ? 96 : iph80b9.b(outgoingMac)) / 8;
				}

				if (A_0.f.Equals("zlib"))
				{
					compressor = new iph80bi();
					compressedOutput = new iph80a();
					compressBuffer = new byte[65536];
					// Queues the zlib stream header so it precedes the first compressed payload.
					compressedOutput.at(zlibHeader, 0, zlibHeader.Length);
				}
				else
				{
					compressor = null;
					compressedOutput = null;
					compressBuffer = null;
				}
			}
			catch (CryptographicException x)
			{
				string message = "Error calcluating encryption keyset: " + iph80bd.a(x);
				throw new iph80bd(1006, message);
			}
		}

		/// <summary>
		/// Installs the incoming keyset in the same way as a(iph80b), for use by bm.
		/// </summary>
		public void b(iph80b A_0)
		{
			try
			{
				SymmetricAlgorithm cipher = null;

				if (A_0.a.StartsWith("aes"))
					cipher = new iph80c7();

				if (A_0.a.StartsWith("3des"))
					cipher = new TripleDESCryptoServiceProvider();

				iph80b9.a(cipher, CipherMode.CBC);
				iph80b9.a(cipher, PaddingMode.None);

				decryptor = cipher.CreateDecryptor(A_0.b, A_0.c);
				decryptBlockSize = iph80b9.a(decryptor);

				if (A_0.d.Equals("none"))
				{
					incomingMac = null;
					incomingMacLength = 0;
				}
				else
				{
					if (A_0.d.StartsWith("hmac-sha1"))
						incomingMac = new HMACSHA1(A_0.e);

					if (A_0.d.StartsWith("hmac-md5"))
						incomingMac = new iph80az(A_0.e);

					incomingMacLength = (A_0.d.EndsWith("-96") ? 96 : iph80b9.b(incomingMac)) / 8;
				}

				// Sized to the MAC length so bm can collect a MAC that arrives split over several
				// reads.
				receivedMac = new byte[incomingMacLength];

                if (A_0.f.Equals("zlib"))
                {
                    decompressor = new iph80cm();
                    decompressedOutput = new iph80a();
                    decompressBuffer = new byte[65536];
                }
                else
                {
                    decompressor = null;
                    decompressedOutput = null;
                    decompressBuffer = null;
                }
                // A new keyset means a new zlib stream, so the header is expected again.
                zlibHeaderRead = false;
			}
			catch (CryptographicException x)
			{
				string message = "Error calcluating decryption keyset: " + iph80bd.a(x);
				throw new iph80bd(1006, message);
			}
		}

		/// <summary>
		/// Returns 1 when a client key is set and its v() is true, otherwise 0.
		/// </summary>
		protected internal int a0()
		{
			return (this.clientKey != null && this.clientKey.v()) ? 1 : 0;
		}

		/// <summary>
		/// Copies the fields parsed from the client key bytes into a new key object, each converted
		/// through iph80c8.
		/// </summary>
		public iph80a6 az()
		{
			iph80a6 key = new iph80a6();

			byte[] keyBytes = clientKey.w();
			iph80bl parsed = iph80br.a(keyBytes, keyBytes.Length, true);

			key.b = new iph80c8(1, parsed.c).f();
			key.c = new iph80c8(1, parsed.d).f();
			key.d = new iph80c8(1, parsed.e).f();
			key.e = new iph80c8(1, parsed.f).f();
			key.f = new iph80c8(1, parsed.g).f();
			key.g = new iph80c8(1, parsed.h).f();
			key.h = new iph80c8(1, parsed.i).f();
			key.a = new iph80c8(iph80dj.a(parsed.b.c)).f();
			return key;
		}

		/// <summary>
		/// Builds a public key blob of the algorithm name e followed by A_0.a and A_0.b, the same
		/// order in which a(byte[], byte[]) reads RSA keys.
		/// </summary>
		protected internal byte[] a(iph80a6 A_0)
		{
			iph80d blob = new iph80d();
			blob.a(e);
			blob.b(A_0.a);
			blob.b(A_0.b);
			return blob.j();
		}

		/// <summary>
		/// Opens a "direct-tcpip" channel; the four arguments are passed in the string, int,
		/// string, int order that a(string, Object[]) casts them to.
		/// </summary>
		public iph80ao b(string A_0, int A_1, string A_2, int A_3) {
			Object[] A_4 = new Object[] { A_0, A_1, A_2, A_3 };
			return a("direct-tcpip", A_4);
		}

		protected internal iph80ao t(string A_0)
		{
			return a(A_0, null);
		}

		/// <summary>
		/// Picks a free local id, sends a channel open (90) and waits for confirmation (91) or
		/// failure (92).
		/// </summary>
		protected internal iph80ao a(string A_0, Object[] A_1)
		{
			int channelId = qu;
			while (iph80u.a(f, "" + channelId) != null)
			{
				// Ids wrap modulo 100; for example, starting at 98 with 98 and 99 taken, the
				// search tries 0 next, and a full circle back to qu throws 1020.
				channelId = (channelId + 1) % 100;

				if (channelId == qu)
				{
					throw new iph80bd(1020, "No channels available.");
				}
			}

			qu = channelId;

			y("Attempting to open \"" + A_0 + "\" channel [" + channelId + "].");
			iph80ao channel = new iph80ao(this, A_0);

			// Local window 1048576 and 16384 are the values announced in the open request.
			channel.b(qu, 1048576, 16384);

			iph80d request = b(90);
			request.a(A_0);
			request.d(channel.a());
			request.d(channel.b());
			request.d(channel.f());

			if (A_0.Equals("direct-tcpip"))
			{
				request.a((string)A_1[0]);
				request.d((int)A_1[1]);
				request.a((string)A_1[2]);
				request.d((int)A_1[3]);
			}

			iph80d reply = a(request, new byte[] { 91, 92 });

			if (c(reply) == 92)
			{
				throw new iph80bd(1020, "Could not open channel.");
			}

			// The confirmation must address the id just requested.
			if (reply.f() != channel.a())
			{
				throw new iph80bd(1020, "Invalid channel open confirmation.");
			}

			// The three values follow the recipient id in the confirmation and are stored on the
			// channel.
			channel.a(reply.f(), reply.f(), reply.f());
			iph80u.a(f, "" + qu, channel);
			y("Successfully opened \"" + A_0 + "\" channel [" + channel.g() + "].");
			return channel;
		}

		protected internal iph80ao v(string A_0)
		{
			iph80ao channel = (iph80ao)iph80u.a(f, A_0);

			if (channel == null)
			{
				throw new iph80bd(1021, "Invalid channel id.");
			}

			return channel;
		}

		/// <summary>
		/// Finds the channel addressed by a channel message and throws 1023 for an unknown id; for
		/// data messages (A_1 true) it also charges the packet length against the local window.
		/// </summary>
		protected internal iph80ao a(iph80d A_0, bool A_1)
		{
			iph80ao channel = (iph80ao)iph80u.a(f, "" + A_0.f());

			if (channel == null)
			{
				string message = "Received channel message with an invalid channel id.";
				throw new iph80bd(1023, message);
			}

			if (A_1)
			{
				int dataLength = A_0.h();
				channel.d(dataLength);

				// Once the window is used up, a window adjust is sent at once so the server can
				// keep sending.
				if (channel.b() <= 0)
				{
					this.a(channel);
				}
			}

			return channel;
		}

		/// <summary>
		/// Refills the local window to exactly 1048576; for example, 200 bytes left gives an
		/// adjustment of 1048376.
		/// </summary>
		protected internal void a(iph80ao A_0)
		{
			int adjustment = 1048576 - A_0.b();

			iph80d packet = b(93);
			packet.d(A_0.d());
			packet.d(adjustment);
			b(packet);

			A_0.b(adjustment);
		}

		/// <summary>
		/// Sends channel close (97) for the channel id given, removes it from the table and passes
		/// it to the abstract v.
		/// </summary>
		public void s(string A_0)
		{
			iph80ao channel = v(A_0);

			if (channel != null)
			{
				iph80d packet = b(97);
				packet.d(channel.d());
				b(packet);
				f.Remove(A_0);
				v(channel);
			}
		}

		/// <summary>
		/// Sends a service request (5) and blocks until the service accept (6) arrives.
		/// </summary>
		protected internal void q(string A_0)
		{
			y("Requesting service: \"" + A_0 + "\".");
			iph80d packet = b(5);
			packet.a(A_0);
			a(packet, 6);
			y("Service request \"" + A_0 + "\" accepted.");
		}

		/// <summary>
		/// Delegates the choice to the subclass's q and throws 1003 with the local list when
		/// nothing matches.
		/// </summary>
		private string NegotiateAlgorithm(string[] A_0, string[] A_1, string A_2)
		{
			string selected = q(A_0, A_1);

			if (selected == null)
			{
				string message = "Could not negotiate " + A_2 + " algorithm using \"" + iph80dj.a(A_0, ", ") + "\".";
				throw new iph80bd(1003, message);
			}

			y("Selected " + A_2 + " algorithm: \"" + selected + "\".");
			return selected;
		}

		/// <summary>
		/// Returns the first local entry that also appears in the remote list, so local order
		/// decides; for example, local {b, a} and remote {a, b} gives b, and no match gives null.
		/// </summary>
		protected internal static string a(string[] A_0, string[] A_1)
		{
			for (int local = 0; local < A_0.Length; local++)
			{
				for (int remote = 0; remote < A_1.Length; remote++)
				{
					if (A_0[local].Equals(A_1[remote]))
					{
						return A_0[local];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Reads the byte at index 0 of the packet, which is its message type.
		/// </summary>
		protected internal int c(iph80d A_0)
		{
			return A_0.f(0);
		}

		/// <summary>
		/// Handles channel messages and disconnect (1), then returns true; any other type returns
		/// false and bm queues the packet.
		/// </summary>
		protected internal virtual bool t(iph80d A_0)
		{
			iph80ao channel = null;

			switch (c(A_0))
			{
				case 94:
					w(a(A_0, true), A_0);
					break;
				case 93:
					channel = a(A_0, false);
					channel.c(A_0.f());
					break;
				case 98:
					channel = a(A_0, false);
					x(channel, A_0.b(), A_0.c(), A_0);
					break;
				case 95:
					g(a(A_0, true), A_0);
					break;
				case 96:
					channel = a(A_0, false);
					y("Reached end of data channel [" + channel.g() + "].");
					break;
				case 97:
					string channelKey = "" + A_0.f();
					if ((channel = (iph80ao)iph80u.a(f, channelKey)) != null)
					{
						y("Data channel [" + channel.g() + "] closed.");
						f.Remove(channelKey);
						v(channel);
					}
					break;
				case 1:
					int reasonCode = A_0.f();
					string description = A_0.b();
					A_0.b();
					ap(reasonCode, description);
					break;
				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Appends received bytes to receiveBuffer and decrypts in place whatever is not yet
		/// decrypted, so the length field is readable as soon as the first block is complete.
		/// </summary>
		private void AppendReceived(byte[] A_0, int A_1, int A_2)
		{
			try
			{
				Array.Copy(A_0, A_1, receiveBuffer, receivedCount, A_2);
			}
			catch (Exception x)
			{
				string message = "Packet processing failed: " + iph80bd.a(x);
				throw new iph80bd(1015, message);
			}

			receivedCount += A_2;

			if (decryptor != null)
			{
				try
				{
					// decryptedCount records how far the in-place decryption has reached.
					decryptedCount += decryptor.TransformBlock(receiveBuffer, decryptedCount, receivedCount - decryptedCount, receiveBuffer, decryptedCount);
				}
				catch (Exception x)
				{
					string message = "Packet decryption failed: " + iph80bd.a(x);
					throw new iph80bd(1015, message);
				}
			}
		}

		/// <summary>
		/// Receive entry point; A_1 marks the remote version line, and all other data goes through
		/// the packet state machine, which may see a packet split over many calls or several
		/// packets in one call.
		/// </summary>
		public override void bm(byte[] A_0, bool A_1)
		{ 
			try
			{
				int remaining = A_0.Length;

				if (A_1)
				{
					string remoteVersion = iph80dj.c(A_0, 0, remaining);
					y("Read remote version string: \"" + remoteVersion + "\".");
					qv.a4(remoteVersion);
					f(false);
				}
				else
				{
					// Each pass consumes some input and either stops to wait for more or finishes
					// a packet and starts the next one with the bytes left.
					for (int offset = 0; remaining > 0; )
					{
						int count = 0;
						switch (receiveState)
						{
							case 0:
								receiveState = 1;
								receivedMacCount = packetLength = receivedCount = decryptedCount = 0;
								goto case 1;
							case 1:
								AppendReceived(A_0, offset, count = Math.Min(remaining, decryptBlockSize - receivedCount));
								offset += count;
								remaining -= count;
								if (receivedCount < decryptBlockSize)
								{
									break;
								}

								// Adds 4 so packetLength counts the whole packet including its own
								// length field, but not the MAC.
								packetLength = iph80dj.a(receiveBuffer, 0) + 4;

								// Lengths below one block or above 65536 are rejected before
								// anything is buffered past the first block.
								if (packetLength < decryptBlockSize || packetLength > receiveBuffer.Length)
								{
									string message = "SSH packet verification failed: invalid packet length (sequence number " + incomingSequence + ").";
									throw new iph80bd(1015, message);
								}

								receiveState = 2;
								goto case 2;
							case 2:
								AppendReceived(A_0, offset, count = Math.Min(remaining, packetLength - receivedCount));
								offset += count;
								remaining -= count;
								if (receivedCount < packetLength)
								{
									break;
								}
	
								receiveState = 3;
								goto case 3;
							case 3:
								if (incomingMacLength > 0)
								{
									// Copies only as many MAC bytes as are still missing, so a MAC
									// split over several reads is reassembled in receivedMac.
									Array.Copy(A_0, offset, receivedMac, receivedMacCount, count = Math.Min(remaining, incomingMacLength - receivedMacCount));
									receivedMacCount += count;
									offset += count;
									remaining -= count;
								}

								if (receivedMacCount != incomingMacLength)
								{
									break;
								}
								else if (incomingMac != null)
								{
									incomingMac.Initialize();
									byte[] sequenceBytes = iph80dj.a(incomingSequence);
									incomingMac.TransformBlock(sequenceBytes, 0, sequenceBytes.Length, sequenceBytes, 0);
									// The MAC is computed over the sequence number and the
									// decrypted packet, matching what the sender computed before
									// encrypting.
									incomingMac.TransformBlock(receiveBuffer, 0, packetLength, receiveBuffer, 0);
									incomingMac.TransformFinalBlock(iph80q.b, 0, 0);
									byte[] computedMac = iph80b9.a(incomingMac);

									for (int index = 0; index < incomingMacLength; index++)
									{
										if (computedMac[index] != receivedMac[index])
										{
											string message = "SSH packet verification failed: HMAC mismatch (sequence number " + incomingSequence + ").";
											throw new iph80bd(1015, message);
										}
									}
								}
	
								// Counted once the packet passes its MAC, before the padding
								// check, which is why the padding error reports the previous
								// number.
								incomingSequence++;

								// The padding length byte must leave room for the header; for
								// example, packetLength 32 allows at most 27.
								if (packetLength < 5 || receiveBuffer[4] > packetLength - 5)
								{
									string message = "SSH packet verification failed: invalid padding length (sequence number " + (incomingSequence - 1) + ").";
									throw new iph80bd(1015, message);
								}

								// Payload is what sits between the 5-byte header and the padding.
								byte[] payload = iph80dj.g(receiveBuffer, 5, packetLength - 5 - receiveBuffer[4]);
								int position = 0;

								if (decompressor != null)
								{
									// First compressed payload only: validates the zlib header
									// (deflate method, window size field, no preset dictionary,
									// header checksum divisible by 31) and skips its two bytes.
									if (!zlibHeaderRead)
									{
										string message = null;
										
										int cmf = payload[position++] & 0xFF;
										if (cmf == -1) {
											message = "The ZLIB header is invalid.";
										} else {
											int flags = payload[position++] & 0xFF;
											if (flags == -1) {
												message = "The ZLIB header is invalid.";
											} else {
												if ((cmf & 0x0F) != 8) {
													message = "Unsupported compression algorithm, or stream is not in zlib format.";
												} else {
													if (cmf > 0x7F) {
														message = "Unsupported LZ77 window size.";
													} else {
														if ((flags & 0x20) == 0x20) {
															message = "Dictionaries are not supported.";
														} else {
															if (((cmf << 8) + flags) % 31 != 0) {
																message = "FCHECK value is incorrect.";
															}
														}
													}
												}
											}
										}

										if (message != null) {
											throw new iph80bd(1016, message);
										}

										zlibHeaderRead = true;
									}

									// Feeds the rest of the payload in and keeps inflating while
									// the decompressor still reports work left.
									decompressor.a(payload, position, payload.Length - position);

									int inflated;
									do {
										inflated = decompressor.b(decompressBuffer, 0, decompressBuffer.Length);
										decompressedOutput.at(decompressBuffer, 0, inflated);
									} while (decompressor.d() > 0);

									payload = decompressedOutput.a();
									// Resets the output collector so the next packet's inflated
									// data starts empty.
									decompressedOutput.b();
								}

								iph80d packet = new iph80d(payload);
								packet.a();

								// Packets that t does not handle are queued for at and c.
								if (!t(packet))
								{
									packetQueue.a(packet);
								}

								// Signals waiters on base.t that a packet has been processed.
								iph80u.a(base.t);
								receiveState = 0;
								break;
						}
					}
				}
			}
			catch (Exception x)
			{
				// Any failure in receive handling is passed to a as an iph80bd, with other
				// exceptions wrapped.
				a(x is iph80bd ? (iph80bd)x : new iph80bd(x));
			}
		}

		/// <summary>
		/// Called by t for extended data messages (95); does nothing unless a subclass overrides
		/// it.
		/// </summary>
		protected internal virtual void g(iph80ao A_0, iph80d A_1)
		{
		}
		#endregion
	}
}

/*
 * Runs an SFTP client over an SSH session channel. z() opens the channel, starts the sftp
 * subsystem and negotiates the protocol version. Each public action goes through DoAction, which
 * connects on demand, allows one action at a time and closes leftover handles. Requests are built
 * by CreatePacket and exchanged by SendRequest, which blocks in o() until w() has reassembled and
 * queued a complete reply from channel data. Shared state such as remote directory, remote file,
 * cached attributes, request id and last status is guarded by the lock on the inherited t, and
 * events go to the owning iph80bh when one was given.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;
using System.Drawing.Design;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.core {
	internal class iph80ap : iph80bs {
		/// <summary>
		/// Version offered in the init packet and then replaced by the server's reply; a server
		/// version above it is refused, so it can only stay or fall during negotiation, and
		/// branches for 4 and above apply only if this public field was raised before connecting.
		/// </summary>
		public int rs = 3;
		/// <summary>
		/// Status code of the latest status reply, reset by each SendRequest and set by
		/// CheckStatus; loops read it to tell success (0), end of file (1) and no such file (2)
		/// apart.
		/// </summary>
		private int statusCode = 0;
		/// <summary>
		/// Code of the action DoAction is running; 0 means idle, which h() reports and which a new
		/// action requires.
		/// </summary>
		private int currentAction = 0;
		private iph80ao channel = null;
		/// <summary>
		/// When true, connection setup and directory changes canonicalise paths through a realpath
		/// request.
		/// </summary>
		private bool useRealPath = true;
		private string remotePath = "";
		private string remoteFile = iph80q.ho;
		private string targetPath = iph80q.ho;
		private string localFile = iph80q.ho;
		private nsoftware.core.j2cs.iph80d downloadStream = null;
		private nsoftware.core.j2cs.iph80d uploadStream = null;
		private long fileOffset = 0;
		private int maxFileData = 0;
		/// <summary>
		/// Reassembly buffer for one incoming SFTP packet; its size, set in c(int), caps the packet
		/// length w() accepts.
		/// </summary>
		private byte[] packetBuffer = null;
		private int packetLength = 0;
		private int packetReceived = 0;
		private nsoftware.core.j2cs.iph80n packetQueue = new nsoftware.core.j2cs.iph80n();
		/// <summary>
		/// 1 while w() is collecting the rest of a packet whose length word has been read, 0
		/// between packets.
		/// </summary>
		private int inLongPacket = 0;
		/// <summary>
		/// Id written into each request and expected back in its reply; SendRequest advances it
		/// only after the reply passes its checks.
		/// </summary>
		private int requestId = 0;
		/// <summary>
		/// iph80q.b marks that no handle is open, and CloseHandle sends no close request for it.
		/// </summary>
		private byte[] fileHandle = iph80q.b;
		private byte[] dirHandle = iph80q.b;
		/// <summary>
		/// Cached attributes of the remote file, fetched lazily by l() and dropped when h(string)
		/// changes the remote file.
		/// </summary>
		private iph80bw fileAttributes = null;
		private string fileTimeFormat = iph80q.ho;
		private nsoftware.core.j2cs.iph80n dirList = new nsoftware.core.j2cs.iph80n();
		private bool overwrite = false;

		/// <summary>
		/// Target of every event forwarder below; null unless the constructor's owner object is an
		/// iph80bh, and while null all events are dropped.
		/// </summary>
		private iph80bh owner = null;

		public iph80ap(object ownerObject, object settings) : base(ownerObject, settings) {
			if (ownerObject is iph80bh)
				owner = (iph80bh)ownerObject;

			m(true);
			n(true);
			// Applies the default data size through c(int), which also allocates packetBuffer
			// (33024 bytes for 32768).
			c(32768);
		}

		/// <summary>
		/// Handles three setting names itself: when setting.a() is true it returns the current
		/// value as text, otherwise it stores the supplied value and returns iph80q.ho; any other
		/// name goes to the base class.
		/// </summary>
		protected internal override string bo(iph80de setting) {

			if (setting.a("FileTimeFormat")) {
				if (setting.a())
					return fileTimeFormat;
				fileTimeFormat = setting.c();
			}
			else if (setting.a("DisableRealPath")) {
				if (setting.a())
					return iph80q.ho + !useRealPath;
				// Stored inverted, so setting DisableRealPath to true turns realpath lookups off.
				useRealPath = !setting.d();
			}
			else if (setting.a("MaxFileData")) {
				if (setting.a())
					return iph80q.ho + x();
				c(setting.b());
			}
			else
				return base.bo(setting);
			return iph80q.ho;
		}


		public nsoftware.core.j2cs.iph80n n() {
			return dirList;
		}

		public bool h() {
			return (currentAction == 0);
		}

		public int x() {
			return maxFileData;
		}

		public bool u() {
			return overwrite;
		}

		public string t() {
			return localFile;
		}

		public string i() {
			return remoteFile;
		}

		public string aa() {
			lock (((iph80q)this).t) {
				return remotePath;
			}
		}

		public void e(int action) {
			DoAction(action);
		}

		public void d(string path) {
			targetPath = path;
		}

		/// <summary>
		/// Clamps the size to 4096..32768 and sizes the reassembly buffer for a full data reply
		/// plus headroom: 100000 gives 32768 and a 33024-byte buffer, 1000 gives 4096 and a
		/// 32768-byte buffer. Each call replaces packetBuffer.
		/// </summary>
		public void c(int size) {
			maxFileData = Math.Min(32768, Math.Max(4096, size));
			int bufferSize = Math.Max(maxFileData + 256, 32768);
			packetBuffer = new byte[bufferSize];
		}

		public void a(bool value) {
			overwrite = value;
		}

		public void f(string path) {
			localFile = path;
		}

		public void h(string path) {
			remoteFile = path;
			fileAttributes = null;
		}

		/// <summary>
		/// Changes directory relative to the current one; Path.Combine returns path unchanged when
		/// it is rooted. The result ends with the separator iph80bb.t because the actions join
		/// remotePath and a name by plain concatenation.
		/// </summary>
		public void j(string path) {
			lock (((iph80q)this).t) {
				if (path == null || path.Length == 0)
					path = "." + iph80bb.t;

				path = Path.Combine(remotePath, path);

				if (!path.EndsWith(iph80bb.t))
					path += iph80bb.t;

				// When connected, and it is not disabled, get the real path from the server
				if (ba() && useRealPath)
					path = RealPath(path);

				remotePath = path;
				dirList.Clear();
			}
		}

		/// <summary>
		/// Public entry points map to DoAction codes: 12 append upload, 6 delete, 4 download, 8
		/// list, 10 make directory, 11 remove directory, 7 rename, 5 upload; the ones taking a path
		/// store it in targetPath first.
		/// </summary>
		public void y() {
			e(12);
		}

		public void i(string path) {
			d(path);
			e(6);
		}

		public void v() {
			e(4);
		}

		public void j() {
			e(8);
		}


		/// <summary>
		/// After the base connect, opens a session channel, requests the sftp subsystem and sends
		/// an init packet (type 1) carrying rs, expecting a version reply (type 2). A higher server
		/// version raises 1102; a lower one is adopted.
		/// </summary>
		protected internal override void z() {

			base.z();

			ak();
			channel = t("session");
			a(channel, "subsystem", "sftp");

			iph80d init = CreatePacket(1);
			init.d(rs);
			iph80d version = SendRequest(init, 2, 0);
			int serverVersion = version.f();
			if (!(serverVersion <= rs)) {
				String message = "The SFTP server uses an unsupported SFTP protocol version (" + rs + ").";
				throw new iph80bd(1102, message);
			}
			rs = serverVersion;
			y("Negotiated SFTP protocol draft version: " + rs);

			// Resolving the starting directory is best effort: a failure is reported through aq as
			// an event and the path is reset and resolved again from "./".
			if (useRealPath) {
				// Set directory
				try {
					remotePath = RealPath(remotePath);
				}
				catch (iph80bd ex) {
					String message = "Could not set initial remote path: " + ex.aw();
					aq(ex.b(), message);
					remotePath = iph80q.ho;
					j("./");
				}
			}
		}

		public void k(string path) {
			d(path);
			e(10);
		}

		public void c(string path) {
			d(path);
			e(11);
		}

		public void e(string path) {
			d(path);
			e(7);
		}

		public void b(nsoftware.core.j2cs.iph80d stream) {
			downloadStream = stream;
		}

		public void k() {
			e(5);
		}

		public void a(nsoftware.core.j2cs.iph80d stream) {
			uploadStream = stream;
		}


		/// <summary>
		/// Blocks until w() has queued a complete packet, pumping incoming data with br() on each
		/// pass; a disconnect while waiting raises 1001. Packets come out in arrival order.
		/// </summary>
		protected internal iph80d o() {
			while (packetQueue.a() == 0) {
				br();

				if (!ba())
					throw new iph80bd(1001, "Encountered error while waiting for packet: server disconnected.");
			}

			iph80d packet = (iph80d)packetQueue.b(0);
			packetQueue.a(0);
			return packet;
		}


		/// <summary>
		/// The busy check, connect-on-demand and claim of currentAction happen together under the
		/// lock, so a concurrent caller gets error 143; action 0 skips all of this and calls ag().
		/// Errors of type iph80bd go to the inherited a(error), and the finally block restores
		/// currentAction and, while connected, closes any directory or file handle a failed step
		/// left open.
		/// </summary>
		private void DoAction(int action) {
			if (action == 0) {
				ag();
				return;
			}

			int previousAction = currentAction;
			lock (((iph80q)this).t) {
				if (currentAction != 0)
					throw new iph80bd(143, "Busy performing current action");
				ak();

				if (!ba())
					base.b(true);
				currentAction = action;
			}
			try {
				switch (action) {
					case 1:
						break;
					case 4:
						Download();
						break;
					case 5:
					case 12:
						Upload();
						break;
					case 6: {
						String path = "";
						// A relative target is appended to remotePath, which ends in a separator:
						// "/data/" and "old.txt" give "/data/old.txt"; type 13 removes the file.
						if (targetPath.StartsWith(iph80q.p))
							path = targetPath;
						else
							path = remotePath + targetPath;
						iph80d request = CreatePacket(13);
						request.d(requestId);
						request.a(path);
						SendRequest(request, 101, 0);
						break;
					}
					case 7: {
						String newPath = "";
						if (targetPath.StartsWith(iph80q.p))
							newPath = targetPath;
						else
							newPath = remotePath + targetPath;
						// Rename (type 18) moves remoteFile in the current directory to the
						// target; version 1 is refused with 1104 before anything is sent.
						if (rs == 1) {
							String message = "Server does not support renaming (version " + rs + ").";
							throw new iph80bd(1104, message);
						}
						String oldPath = Path.Combine(remotePath, remoteFile);
						iph80d request = CreatePacket(18);
						request.d(requestId);
						request.a(oldPath);
						request.a(newPath);
						SendRequest(request, 101, 0);
						break;
					}
					case 8:
						ListDirectory();
						break;
					case 10: {
						String path = "";
						if (targetPath.StartsWith(iph80bb.t))
							path = targetPath;
						else
							path = remotePath + targetPath;
						iph80d request = CreatePacket(14);
						request.d(requestId);
						request.a(path);
						// An attribute block with no flag bits set, so no attributes are requested
						// for the new directory.
						request.d(0);
						SendRequest(request, 101, 0);
						break;
					}
					case 11: {
						String path = "";
						if (targetPath.StartsWith(iph80bb.t))
							path = targetPath;
						else
							path = remotePath + targetPath;
						// Type 15 removes the directory.
						iph80d request = CreatePacket(15);
						request.d(requestId);
						request.a(path);
						SendRequest(request, 101, 0);
						break;
					}
				}
			}
			catch (iph80bd error) {
				((iph80q)this).a(error);
			}
			finally {
				lock (((iph80q)this).t) {
					currentAction = previousAction;
					if (ba()) {
						CloseDirectory();
						CloseFile();
					}

					b1();
				}
			}
		}

		/// <summary>
		/// Builds an SSH channel data message (94) for the SFTP channel; the two zero words are
		/// length placeholders that only SendRequest back-fills, so every request must be sent
		/// through it.
		/// </summary>
		private iph80d CreatePacket(byte type) {
			iph80d packet = ((iph80df)this).b((byte)94);
			packet.d(channel.d());
			packet.d(0);
			packet.d(0);
			packet.a(type);
			return packet;
		}

		private iph80d SendRequest(iph80d request, byte expectedType, int allowedStatus) {
			lock (((iph80q)this).t) {
				statusCode = 0;
				// Back-fills the placeholders: the word at offset 10 gets the length minus 14 and
				// the word at 14 the length minus 18, so each counts the bytes that follow it.
				request.a(10, request.h() - 14);
				request.a(14, request.h() - 18);
				b(request);
				iph80d response = o();
				// Besides the expected type a status reply (101) is accepted, and its code is
				// checked against allowedStatus so callers can treat, say, end of file as normal.
				// The version reply (2) carries no id, so its id check is skipped.
				if (!(c(response) == expectedType || c(response) == 101)) {
					String message = "Received invalid response from server (response type " + c(response) + " != " + expectedType + ").";
					throw new iph80bd(1105, message);
				}

				if (c(response) != 2) {
					if (!(response.f() == requestId)) {
						String message = "Received invalid response from server (response id " + response.f() + " != " + requestId + ").";
						throw new iph80bd(1105, message);
					}
					if (c(response) == 101)
						CheckStatus(response, allowedStatus);
				}
				requestId++;

				return response;
			}
		}

		private void CloseHandle(byte[] handle) {
			if (!iph80af.a(handle, iph80q.b)) {
				iph80d request = CreatePacket(4);
				request.d(requestId);
				request.b(handle);
				SendRequest(request, 101, 0);
			}
		}

		/// <summary>
		/// Opens the directory (type 11) and keeps the handle from the handle reply (102), closing
		/// any earlier directory handle first.
		/// </summary>
		private void OpenDirectory(string path) {
			CloseDirectory();
			iph80d request = CreatePacket(11);
			request.d(requestId);
			request.a(path);
			iph80d response = SendRequest(request, 102, 0);
			dirHandle = response.g();
		}

		private void CloseDirectory() {
			CloseHandle(dirHandle);
			dirHandle = iph80q.b;
		}

		/// <summary>
		/// Lists remotePath, or "./" when it is null or iph80q.ho, by repeating read-directory
		/// requests (type 12) until a status of 0 or end of file (1); other codes raise in
		/// CheckStatus. When remoteFile is set only names matched by iph80y.a are added,
		/// fileAttributes is left holding the last entry parsed, and the handle is closed even on
		/// error.
		/// </summary>
		private void ListDirectory() {
			dirList.Clear();

			String path = (remotePath != null && !remotePath.Equals(iph80q.ho) ? remotePath : "./");
			OpenDirectory(path);
			bool done = false;
			try {
				do {
					iph80d request = CreatePacket(12);
					request.d(requestId);
					request.b(dirHandle);
					iph80d response = SendRequest(request, 104, 1);

					if (c(response) == 104) {
						int count = response.f();
						for (int i = 0; i < count; i++) {
							String fileName = response.b();
							String longName = response.b();
							fileAttributes = new iph80bw(response, rs);
							iph80b2 entry = new iph80b2(fileName, longName, fileAttributes, this);
							if (remoteFile == null || remoteFile.Length == 0 || iph80y.a(fileName, remoteFile))
								a(entry);
						}
					}
					else if (c(response) == 101) {
						done = statusCode == 1 || statusCode == 0;
					}
				} while (!done);
			}
			finally {
				CloseDirectory();
			}
		}

		/// <summary>
		/// Opens remoteFile in remotePath (type 3) and resets fileOffset; for append, writes start
		/// at the remote size taken from l(). An empty remoteFile raises 1107 before any request is
		/// sent.
		/// </summary>
		private void OpenFile(char mode) {
			CloseFile();

			if (remoteFile.Length == 0) {
				String message = "You must set RemoteFile before attempting a download or upload.";
				throw new iph80bd(1107, message);
			}

			String path = Path.Combine(remotePath, remoteFile);

			iph80d request = CreatePacket(3);
			request.d(requestId);
			request.a(path);
			switch (mode) {
				// Up to version 4 these are open flag bits: read is 1; write is 2 | 8 (create) =
				// 10, plus 16 (truncate) when overwriting or 32 (exclusive) otherwise, so an
				// existing file fails the open; append is 14, adding 4.
				case 'r':
					if (rs <= 4)
						request.d(1);
					else
						request.d(2);
					break;
				case 'w':
					if (rs <= 4)
						request.d(10 | (overwrite ? 16 : 32));
					else
						request.d(overwrite ? 1 : 0);
					break;
				case 'a':
					if (rs <= 4)
						request.d(14);
					else
						request.d(11);
					break;
			}
			request.d(0); // flags

			// From version 4 the attribute block also carries a type byte, where 1 is a regular
			// file.
			if (rs >= 4)
				request.b(1);

			iph80d response = SendRequest(request, 102, 0);
			fileHandle = response.g();

			fileOffset = 0;
			if (mode == 'a') {
				fileOffset = l().sx;
			}
		}

		private void CloseFile() {
			CloseHandle(fileHandle);
			fileHandle = iph80q.b;
		}


		/// <summary>
		/// Reads maxFileData-sized chunks (type 5) at the running offset until a status of 0 or end
		/// of file; each data reply goes to downloadStream if set, else to a new LocalFile, else
		/// only to the progress event. Percent uses the remote size: 16384 of 65536 bytes gives 25,
		/// and a size of 0 gives -1.
		/// </summary>
		private void Download() {
			OpenFile('r');
			long received = 0;
			// Start and end are signalled with direction 1; the end signal and handle close run
			// only on success.
			d(1);

			((iph80di)this).d = nsoftware.core.j2cs.iph80k.a();

			byte[] data;
			double fileSize = 0;
			int percent = -1;

			lock (((iph80q)this).t) {
				bool done = false;
				// A caller-supplied stream is closed according to the inherited setting z; a file
				// opened here is always closed.
				bool closeStream = ((iph80ch)this).z;
				nsoftware.core.j2cs.iph80d stream = downloadStream;

				if (stream == null) {
					if (localFile.Length > 0) {
						nsoftware.core.j2cs.iph80o file = new nsoftware.core.j2cs.iph80o(localFile);
						if (!overwrite && file.b()) {
							String message = "Cannot download file: LocalFile exists and Overwrite is set to false.";
							throw new iph80bd(1108, message);
						}
						try {
							stream = new nsoftware.core.j2cs.iph80b(localFile, !overwrite);
						}
						catch (IOException ex) {
							String message = "Cannot create file: " + iph80bd.a(ex);
							throw new iph80bd(306, message);
						}
						closeStream = true;
					}
				}
				try {
					fileSize = l().sx; // size of remote file
					for (; ; ) {
						if (!ba()) {
							String message = "Connection closed unexpectedly.";
							throw new iph80bd(32000, message);
						}
						iph80d request = CreatePacket(5);
						request.d(requestId);
						request.b(fileHandle);
						request.a(received);
						request.d(maxFileData);
						iph80d response = SendRequest(request, 103, 1);
						if (c(response) == 103) {
							data = response.g();
							received += data.Length;
							if (stream != null)
								stream.@as(data);
							percent = fileSize != 0 ? (int)((double)received / fileSize * 100) : -1;
							a(1, received, percent, data);
						}
						else if (c(response) == 101) {
							done = statusCode == 1 || statusCode == 0;
						}
						if (done)
							break;
					}
				}
				catch (IOException ex) {
					String message = "Cannot write LocalFile: " + iph80bd.a(ex);
					throw new iph80bd(304, message);
				}
				finally {
					if (stream != null && closeStream) {
						try {
							stream.au();
						}
						catch (IOException) {
						}
					}
				}
			}
			b(1);
			CloseFile();
		}


		/// <summary>
		/// Writes maxFileData-sized chunks (type 6) at fileOffset, which starts at 0 for an
		/// overwrite (action 5) or at the remote size for an append (action 12). Each chunk waits
		/// for its status reply before the next read.
		/// </summary>
		private void Upload() {
			OpenFile((currentAction == 5 ? 'w' : 'a'));
			int count = 0;
			byte[] buffer = new byte[maxFileData];
			d(0);

			((iph80di)this).d = nsoftware.core.j2cs.iph80k.a();

			byte[] data;
			double fileSize = 0;
			int percent = -1;
			long sent = 0;

			lock (((iph80q)this).t) {
				if ((localFile == null || localFile.Length == 0) && uploadStream == null) {
					String message = "You must set LocalFile or UploadStream before attempting to upload.";
					throw new iph80bd(1107, message);
				}
				bool closeStream = ((iph80ch)this).z;
				nsoftware.core.j2cs.iph80d stream = uploadStream;

				if (stream == null) {
					nsoftware.core.j2cs.iph80o file = new nsoftware.core.j2cs.iph80o(localFile);
					if (!file.b()) {
						String message = "Cannot upload file: LocalFile does not exist.";
						throw new iph80bd(1107, message);
					}
					// Only a local file supplies a size; with uploadStream fileSize stays 0 and
					// percent is -1.
					fileSize = file.c();
					try {
						stream = new nsoftware.core.j2cs.iph80m(localFile);
					}
					catch (IOException ex) {
						String message = "Cannot open LocalFile: " + iph80bd.a(ex);
						throw new iph80bd(303, message);
					}
					closeStream = true;
				}
				try {
					while ((count = stream.j(buffer, 0, buffer.Length)) > 0) {
						iph80d request = CreatePacket(6);
						request.d(requestId);
						request.b(fileHandle);
						request.a(fileOffset);
						request.b(buffer, 0, count);
						SendRequest(request, 101, 0);
						// The progress event gets its own copy because buffer is overwritten by
						// the next read.
						data = new byte[count];
						nsoftware.core.j2cs.iph80k.a(buffer, 0, data, 0, count);
						fileOffset += count;
						sent += count;
						percent = fileSize != 0 ? (int)((double)sent / fileSize * 100) : -1;
						a(0, sent, percent, data);
					}
				}
				catch (IOException ex) {
					String message = "Cannot read LocalFile: " + iph80bd.a(ex);
					throw new iph80bd(305, message);
				}
				finally {
					if (stream != null && closeStream) {
						try {
							stream.au();
						}
						catch (IOException) {
						}
					}
					// Unlike Download, the end signal and handle close run even when the upload
					// fails.
					b(0);
					CloseFile();
				}
			}
		}

		/// <summary>
		/// Accepts 0 or allowedStatus; anything else raises 1103 with the server's text from
		/// version 3 on, or the statusMessages entry below that, e.g. code 3 on version 2 gives "3:
		/// permission denied".
		/// </summary>
		private void CheckStatus(iph80d response, int allowedStatus) {
			statusCode = response.f();
			if (!(statusCode == 0 || statusCode == allowedStatus)) {
				String message = "";
				if (rs > 2)
					message = response.b();
				else
					message = statusMessages[statusCode];
				String error = statusCode + (message.Length > 0 ? ": " + message : "");
				throw new iph80bd(1103, error);
			}
		}


		/// <summary>
		/// Resolves a path with a realpath request (type 16), turning no such file (2) into 1106.
		/// The name count is read and ignored, the first name is taken, and a separator is appended
		/// if missing.
		/// </summary>
		private String RealPath(String path) {
			iph80d request = CreatePacket(16);
			request.d(requestId);
			request.a(path);
			iph80d response = SendRequest(request, 104, 2);
			if (statusCode == 2) {
				String message = "Cannot resolve path \"" + path + "\": path does not exist.";
				throw new iph80bd(1106, message);
			}
			response.f();
			path = response.b();

			if (!path.EndsWith(iph80bb.t))
				path += iph80bb.t;

			return path;
		}

		/// <summary>
		/// Checks remoteFile with a stat request (type 17): false when disconnected or on no such
		/// file (2), true on an attributes reply or a success status.
		/// </summary>
		public bool w() {
			if (!ba())
				return false;

			String path = Path.Combine(remotePath, remoteFile);

			iph80d request = CreatePacket(17);
			request.d(requestId);
			request.a(path);
			iph80d response = SendRequest(request, 105, 2);
			if (c(response) == 101)
				return statusCode != 2;
			else
				return c(response) == 105;
		}

		/// <summary>
		/// Uses fstat (type 8) on the open file handle when there is one, otherwise stat (type 17)
		/// by path; from version 4 a flags word asks for every attribute.
		/// </summary>
		private void FetchAttributes() {
			iph80d request = null;

			if (fileHandle != iph80q.b) { // We have an open handle:
				request = CreatePacket(8);
				request.d(requestId);
				request.b(fileHandle);
			}
			else { // We don't have an open handle, so query the path:
				String path = Path.Combine(remotePath, remoteFile);
				request = CreatePacket(17);
				request.d(requestId);
				request.a(path);
			}

			if (rs >= 4) {
				request.d(65535); // flags, get everything we can
			}
			iph80d response = SendRequest(request, 105, 0);
			fileAttributes = new iph80bw(response, rs);
		}

		/// <summary>
		/// Lazy cache: the first call after h(string) clears it sends a request, so it needs a
		/// connection.
		/// </summary>
		public iph80bw l() {
			if (fileAttributes == null) {
				FetchAttributes();
			}
			return fileAttributes;
		}

		public void a(iph80bw attributes) {
			fileAttributes = attributes;
		}


		/// <summary>
		/// Sends the cached attributes back (type 10 on the open handle, type 9 by path) and then
		/// refetches them; fileAttributes must already be set through l() or a(iph80bw).
		/// </summary>
		public void q() {
			if (!ba())
				throw new iph80bd(1117, "Action impossible while not connected.");
			iph80d request = null;
			if (fileHandle != iph80q.b) { // We have an open handle:
				request = CreatePacket(10);
				request.d(requestId);
				request.b(fileHandle);
			}
			else { // We don't have an open handle, so set the attributes by path:
				String path = Path.Combine(remotePath, remoteFile);
				request = CreatePacket(9);
				request.d(requestId);
				request.a(path);
			}
			fileAttributes.a(request, rs);
			SendRequest(request, 101, 0);
			FetchAttributes();  // Refresh the cached attributes
		}

		/// <summary>
		/// Uses FileTimeFormat when set, otherwise listing style: "MMM dd  yyyy" for years before
		/// the current one, "MMM dd HH:mm" for this year.
		/// </summary>
		public string a(long fileTime) {
			System.DateTime now = DateTime.Now;
			System.DateTime time = System.DateTime.FromFileTimeUtc(fileTime).ToLocalTime();
			if (fileTimeFormat.Length > 0) {
				return time.ToString(fileTimeFormat);
			}
			else if (time.Year < now.Year) {
				return time.ToString("MMM dd  yyyy");
			}
			else {
				return time.ToString("MMM dd HH:mm");
			}
		}

		public override void ao(int code, string message) {
			if (owner != null)
				owner.a(code, message);
		}


		/// <summary>
		/// The first chunk of a packet starts with its 4-byte length and later chunks continue it:
		/// a chunk of 24 bytes declaring 40 stores 20, and a second of 20 completes it. A length
		/// beyond packetBuffer or a chunk past the declared end raises 1105 and resets state; a
		/// completed packet is wrapped in an iph80d and queued for o().
		/// </summary>
		protected internal override void w(iph80ao sourceChannel, iph80d data) {
			int length = data.f();

			if (inLongPacket == 0) { // Not in middle of long packet
				packetLength = data.f();
				packetReceived = 0;
				length -= 4;
				inLongPacket = 1;
				if (packetLength < 0 || packetLength > packetBuffer.Length) {
					inLongPacket = 0;
					String message = "Received invalid packet from server (packet length " + packetLength + ").";
					throw new iph80bd(1105, message);
				}
			}

			if (length < 0 || length > packetLength - packetReceived) {
				inLongPacket = 0;
				String message = "Received invalid packet from server (data length " + length + ").";
				throw new iph80bd(1105, message);
			}

			packetReceived += data.d(packetBuffer, packetReceived, length);

			if (packetReceived == packetLength) {
				// END of the long packet
				iph80d packet = new iph80d(packetBuffer, 0, packetLength);
				packet.a();
				packetQueue.a(packet);
				iph80u.a(((iph80q)this).t);
				inLongPacket = 0;
			}
		}



		public override void u(String text1, int code, String text2, String text3) {
			if (owner != null)
				owner.a(text1, code, text2);
		}

		public void a(iph80cb entry) {
			dirList.a(entry);
			if (owner != null)
				owner.a(entry.jc, entry.jd, entry.je, entry.jf, entry.jg);
		}


		public override void ap(int code, string message) {
			if (owner != null)
				owner.b(code, message);
		}

		public void b(int direction) {
			if (owner != null)
				owner.a(direction);
		}


		public override void aq(int code, string message) {
			if (owner != null)
				owner.c(code, message);
		}

		public void d(int direction) {
			if (owner != null)
				owner.b(direction);
		}

		public void a(int direction, long bytesTransferred, int percentDone, byte[] data) {
			if (owner != null)
				owner.a(direction, bytesTransferred, percentDone, data);
		}

		/// <summary>
		/// Indexed by status code and used only below version 3, where servers send no message
		/// text.
		/// </summary>
		private static string[] statusMessages = new string[]{"OK",
			"end of file reached",
			"no such file",
			"permission denied",
			"general failure",
			"bad message",
			"no connection",
			"connection lost",
			"unsupported"};

	}
}

/*
 * Holds one SFTP attribute block and converts it to and from packets whose layout depends on the
 * protocol version. The constructor reads only fields whose bits are set in the flag word su, in
 * wire order, and a(packet, version) writes them back in the same order under the same bits and
 * version checks. Times are stored as ss + seconds × st and turned back into seconds by the
 * reverse arithmetic when written. Getters and setters expose the fields, and a() returns a
 * shallow copy.
 */
using System.Net.Sockets;
using System.Net.Security;
using System.Drawing.Design;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.core {
	internal class iph80bw {
		internal int su = 0;
		internal int sv = 1;
		internal bool sw = false;
		internal long sx = 0;
		internal long sy = 0;
		internal string sz = "";
		internal string ta = "";
		internal int tb = 0;
		internal long tc = 0;
		internal int td = 0;
		internal long te = 0;
		internal int tf = 0;
		internal long tg = 0;
		internal int th = 0;
		internal string ti = "";
		internal int tj = 0;
		internal int tk = 0;
		internal int tl = 0;
		internal string tm = "";
		internal int w = 0;
		internal string x = "";

		/// <summary>
		/// Fields must be read in exactly this order, because a misread field shifts every later
		/// one.
		/// </summary>
		internal iph80bw(iph80d packet, int version) {
			su = packet.f();

			if (version >= 4) {
				sv = packet.a();
				// From version 4 a type byte follows the flags, and 2 marks a directory; below 4,
				// sv stays 1 and sw false.
				sw = sv == 0x02;
			}

			if ((su & 0x00000001) == 0x00000001) {
				sx = packet.i();
			}

			if (version >= 6 && (su & 0x00000400) == 0x00000400) {
				sy = packet.i();
			}

			// Below version 4, bit 2 carries numeric ids kept as decimal strings; from 4, bit 0x80
			// carries owner and group names.
			if (version < 4) {
				if ((su & 0x00000002) == 0x00000002) {
					sz = "" + packet.f(); // UID
					ta = "" + packet.f(); // GID
				}
			}
			else {
				if ((su & 0x00000080) == 0x00000080) {
					sz = packet.b();
					ta = packet.b();
				}
			}

			if ((su & 0x00000004) == 0x00000004) {
				tb = packet.f(); // permissions
			}

			if (version < 4) {
				if ((su & 0x00000008) == 0x00000008) {
					// Example: 60 seconds are stored as ss + 600,000,000.
					tc = ss + packet.f() * st; // atime
					tg = ss + packet.f() * st; // mtime
				}
			}
			else {
				if ((su & 0x00000008) == 0x00000008) {
					tc = ss + packet.i() * st;
					if ((su & 0x00000100) == 0x00000100) {
						td = packet.f(); // atime nanoseconds
					}
				}

				if ((su & 0x00000010) == 0x00000010) {
					te = ss + packet.i() * st;
					if ((su & 0x00000100) == 0x00000100) {
						tf = packet.f(); // crtime nanoseconds
					}
				}

				if ((su & 0x00000020) == 0x00000020) {
					tg = ss + packet.i() * st;
					if ((su & 0x00000100) == 0x00000100) {
						// Read only to keep the position; th is not set here, so it stays 0 after
						// parsing.
						packet.f(); // mtime nanoseconds
					}
				}
			}

			if (version >= 4 && (su & 0x00000040) == 0x00000040) {
				ti = packet.b();
			}

			if (version >= 5 && (su & 0x00000200) == 0x00000200) {
				tj = packet.f();
				if (version >= 6) {
					tk = packet.f();
				}
			}

			if (version >= 6) {
				if ((su & 0x00000800) == 0x00000800) {
					tl = packet.a();
				}
				if ((su & 0x00001000) == 0x00001000) {
					tm = packet.b();
				}
				if ((su & 0x00002000) == 0x00002000) {
					w = packet.f();
				}
				if ((su & 0x00004000) == 0x00004000) {
					x = packet.b();
				}
			}

			// sr is the high bit; the counted extension pairs are read and discarded.
			if ((su & sr) == sr) {
				int count = packet.f();
				for (int i = 0; i < count; i++) {
					packet.b();
					packet.b();
				}
			}
		}


		/// <summary>
		/// Because the same su bits drive both directions, clearing a bit with a(int) drops that
		/// field from the request.
		/// </summary>
		public void a(iph80d packet, int version) {
			// The size bit (1), the allocation-size bit and the extension bit are cleared because none
			// of these fields is written below, and the flags must match the fields sent.
			packet.d(su & 0x00007BFE);

			if (version >= 4) {
				packet.b(sv);
			}

			if (version < 4) {
				if ((su & 0x00000002) == 0x00000002) {
					// int.Parse throws FormatException if these strings are not decimal numbers.
					packet.d(int.Parse(sz));
					packet.d(int.Parse(ta));
				}
			}
			else {
				if ((su & 0x00000080) == 0x00000080) {
					packet.a(sz);
					packet.a(ta);
				}
			}

			if ((su & 0x00000004) == 0x00000004) {
				packet.d(tb);
			}

			if (version < 4) {
				if ((su & 0x00000008) == 0x00000008) {
					// Reverses the stored form: ss + 600,000,000 gives 60; version 3 narrows the
					// result to int.
					packet.d((int)((tc - ss) / st));
					packet.d((int)((tg - ss) / st));
				}
			}
			else {
				if ((su & 0x00000008) == 0x00000008) {
					packet.a((tc - ss) / st);
					if ((su & 0x00000100) == 0x00000100) {
						packet.d(td);
					}
				}

				if ((su & 0x00000010) == 0x00000010) {
					packet.a((te - ss) / st);
					if ((su & 0x00000100) == 0x00000100) {
						packet.d(tf);
					}
				}

				if ((su & 0x00000020) == 0x00000020) {
					packet.a((tg - ss) / st);
					if ((su & 0x00000100) == 0x00000100) {
						packet.d(th);
					}
				}
			}

			if (version >= 4 && (su & 0x00000040) == 0x00000040) {
				packet.a(ti);
			}

			if (version >= 5 && (su & 0x00000200) == 0x00000200) {
				packet.d(tj);
				if (version >= 6) {
					packet.d(tk);
				}
			}

			if (version >= 6) {
				if ((su & 0x00000800) == 0x00000800) {
					packet.b(tl);
				}
				if ((su & 0x00001000) == 0x00001000) {
					packet.a(tm);
				}
				if ((su & 0x00002000) == 0x00002000) {
					packet.d(w);
				}
				if ((su & 0x00004000) == 0x00004000) {
					packet.a(x);
				}
			}
		}


		public int i() {
			return su;
		}

		public void a(int value) {
			su = value;
		}

		public long c() {
			return tc;
		}

		public void b(long value) {
			tc = value;
		}

		public int l() {
			return td;
		}

		public void c(int value) {
			td = value;
		}

		public string j() {
			return ti;
		}

		public void b(string value) {
			ti = value;
		}

		public long m() {
			return sy;
		}

		public int p() {
			return tj;
		}

		public int h() {
			return tk;
		}

		public long s() {
			return te;
		}

		public void a(long value) {
			te = value;
		}

		public int e() {
			return tf;
		}

		public void d(int value) {
			tf = value;
		}

		public long n() {
			return sx;
		}

		public int g() {
			return sv;
		}

		public string v() {
			return ta;
		}

		public void c(string value) {
			ta = value;
		}

		public bool f() {
			return sw;
		}

		public int k() {
			return w;
		}

		public string b() {
			return x;
		}

		public string o() {
			return tm;
		}

		public void d(string value) {
			tm = value;
		}

		public long q() {
			return tg;
		}

		public void c(long value) {
			tg = value;
		}

		public int d() {
			return th;
		}

		public void e(int value) {
			th = value;
		}

		public string t() {
			return sz;
		}

		public void a(string value) {
			sz = value;
		}

		public int u() {
			return tb;
		}

		public void b(int value) {
			tb = value;
		}

		public int r() {
			return tl;
		}

		/// <summary>
		/// Every field is a value type or string, so the copy can be changed without affecting the
		/// original.
		/// </summary>
		public object a() {
			return MemberwiseClone();
		}

		/// <summary>
		/// ss is the offset and st the per-second multiplier used for all time fields.
		/// </summary>
		public static uint sr = 0x80000000;
		public static long ss = 621355968000000000L;
		public static long st = 10000000L;
	}
}

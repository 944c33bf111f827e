/*
 * Holds six public fields, three strings and three byte arrays, all null until a caller sets them;
 * the class has no behaviour.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;
using System.Drawing.Design;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

using nsoftware.core;
using nsoftware.core.j2cs;

namespace nsoftware.core {
	internal class iph80b {
		public iph80b() {
		}

		public String a = null;

		public byte[] b = null;

		public byte[] c = null;

		public String d = null;

		public byte[] e = null;

		public String f = null;
	}
}

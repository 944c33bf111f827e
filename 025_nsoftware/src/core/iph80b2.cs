/*
 * Builds a listing entry from one SFTP name record, storing name, long name, size and formatted
 * modification time; directories are flagged by attribute type from version 4, else by a leading
 * "d" or trailing slash in the long name.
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
	internal class iph80b2 : iph80cb {
		internal iph80b2(string fileName, string longName, iph80bw attributes, iph80ap client) {
			jd = fileName;
			jc = longName;

			jf = attributes.sx;
			jg = client.a(attributes.tg);

			if (client.rs <= 3) {
				je = longName.StartsWith("d") || longName.EndsWith("\\") || longName.EndsWith("/");
			}
			else {
				je = attributes.sw;
			}
		}
	}
}

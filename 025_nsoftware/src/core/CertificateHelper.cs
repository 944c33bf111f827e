/*
 * Helpers for certificate handling: a key-usage bit table, regular expressions for PEM text,
 * reading a whole file into a byte array, and creating a certificate context from encoded bytes.
 * Failures are reported as iph80bd errors with codes 303, 305 and 280.
 */
namespace nsoftware.core {
    using System;
    internal class CertificateHelper : ComponentBase {
        /// <summary>
        /// KeyUsageBits and KeyUsageNames are parallel: index i in one pairs with index i in the
        /// other, from bit 128 down to bit 1.
        /// </summary>
        protected internal static int[] KeyUsageBits = {
            128, 64, 32, 16, 8, 4, 2, 1
        };
        protected internal static string[] KeyUsageNames = {
            "Digital Signatures",
            "Key Authentication",
            "Key Encryption",
            "Data Encryption",
            "Key Agreement",
            "Certificate Signing",
            "Key Signing",
            "Encryption Only"
        };
        /// <summary>
        /// Group 1 is the run of four or five dashes and group 2 the label, either a key type
        /// followed by PRIVATE KEY or PUBLIC KEY, or CERTIFICATE. The backreferences require the
        /// END line to repeat the same dashes and label, and group 6 holds the body.
        /// </summary>
        protected internal static string PemPattern = @"(-{4,5})\s?BEGIN (((.*) (PRIVATE|PUBLIC) KEY)|CERTIFICATE)\s?\1(.*)\1\s?END \2\s?\1";
        /// <summary>
        /// Captures a header name before the colon and its value up to the end of the line.
        /// </summary>
        protected internal static string HeaderPattern = @"(.*):\s+(.*)$\r?\n?^";
        protected internal static byte[] ReadFile(string filename) {
            nsoftware.core.j2cs.iph80m fileInputStream = null;
            string estmatmsssms;
            try {
                fileInputStream = new nsoftware.core.j2cs.iph80m(filename);
            } catch (System.IO.IOException) {
                estmatmsssms = "Could not open file (" + filename + ").";
                throw new iph80bd(303, estmatmsssms);
            }
            nsoftware.core.j2cs.iph80o file = new nsoftware.core.j2cs.iph80o(filename);
            // The buffer is sized from file.c() before any bytes are read.
            byte[] pfdMsg = new byte[(int)file.c()];
            int r = 0, read = 0;
            try {
                // Reads until the stream returns no bytes or the buffer is full; a short result is
                // reported after the stream has been closed.
                while ((r = fileInputStream.j(pfdMsg, read, pfdMsg.Length - read)) > 0 && read < pfdMsg.Length)
                    read += r;
            } catch (System.IO.IOException) {
                throw new iph80bd(305, "Could not read file contents (" + filename + ").");
            } finally {
                // Errors while closing are ignored, so they can't replace the read result or an
                // earlier read error.
                try {
                    fileInputStream.au();
                } catch (System.IO.IOException) {
                }
            }
            if (read < pfdMsg.Length)
                throw new iph80bd(305, "Could not read file contents: reached unexpected EOF (" + filename + ").");
            return pfdMsg;
        }
        protected internal static unsafe iph80a4* CreateCertificateContext(byte[] buffer) {
            string estmatmsssms;
            if (buffer == null || buffer.Length == 0) {
                estmatmsssms = "The certificate could not be decoded: certificate data is empty.";
                throw new iph80bd(280, estmatmsssms);
            }
            // A zero pointer means the bytes could not be decoded, and the message then adds the
            // text from iph80d.a(). Nothing here frees the returned context.
            IntPtr result = iph80aj.CertCreateCertificateContext(65537, buffer, buffer.Length);
            if (result == IntPtr.Zero) {
                estmatmsssms = "The certificate could not be decoded: " + nsoftware.Sys.Internal.Private.iph80d.a();
                throw new iph80bd(280, estmatmsssms);
            }
            return (iph80a4*)result.ToPointer();
        }
        protected internal CertificateHelper(Object obj) : base(obj) {
        }
    }
}

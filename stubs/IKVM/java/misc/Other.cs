// Stand-in for java.math.BigDecimal, java.nio.charset.Charset, java.sql.Blob, java.security exceptions and
// javax.crypto (HMAC through System.Security.Cryptography).
using System;
using System.Globalization;

namespace java.math
{
    /// <summary>java.math.BigDecimal carried by System.Decimal (28 significant digits).</summary>
    [Serializable]
    public class BigDecimal : java.lang.Number, java.lang.Comparable
    {
        private readonly decimal value;
        public BigDecimal(decimal d) { value = d; }
        public BigDecimal(double d)
        {
            if (double.IsNaN(d) || double.IsInfinity(d)) throw new java.lang.NumberFormatException("Infinite or NaN");
            // The decimal cast keeps about 15 significant digits and throws OverflowException
            // beyond the decimal range, so new BigDecimal(0.1) gives 0.1, where Java gives the
            // exact binary value.
            value = (decimal)d;
        }
        public BigDecimal(int i) { value = i; }
        public BigDecimal(long l) { value = l; }
        public BigDecimal(string s)
        {
            if (s == null) throw new java.lang.NullPointerException();
            if (!decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) throw new java.lang.NumberFormatException(s);
        }
        public static BigDecimal valueOf(double d) => new BigDecimal(java.lang.Double.toString(d));
        public static BigDecimal valueOf(long l) => new BigDecimal(l);
        /// <summary>
        /// intValue and longValue throw OverflowException for values outside the long range, where
        /// Java keeps the low-order bits.
        /// </summary>
        public override int intValue() => (int)(long)decimal.Truncate(value);
        public override long longValue() => (long)decimal.Truncate(value);
        public override float floatValue() => (float)value;
        public override double doubleValue() => (double)value;
        public override short shortValue() => (short)intValue();
        public BigDecimal add(BigDecimal o) => new BigDecimal(value + o.value);
        public BigDecimal subtract(BigDecimal o) => new BigDecimal(value - o.value);
        public BigDecimal multiply(BigDecimal o) => new BigDecimal(value * o.value);
        public int signum() => Math.Sign(value);
        public int compareTo(object o) => value.CompareTo(((BigDecimal)o).value);
        int IComparable.CompareTo(object o) => compareTo(o);
        public override bool equals(object o) => o is BigDecimal b && b.value == value && b.value.ToString(CultureInfo.InvariantCulture) == value.ToString(CultureInfo.InvariantCulture);
        public override int hashCode() => value.GetHashCode();
        /// <summary>
        /// Always plain notation; Java's toString can give exponent form, such as 1E+3.
        /// </summary>
        public override string toString() => value.ToString(CultureInfo.InvariantCulture);
        public string toPlainString() => toString();
    }
}

namespace java.nio.charset
{
    public sealed class Charset : java.lang.Object
    {
        internal readonly System.Text.Encoding encoding;
        private Charset(System.Text.Encoding e) { encoding = e; }
        public static Charset forName(string name)
        {
            try { return new Charset(System.Text.Encoding.GetEncoding(name)); }
            catch (ArgumentException) { throw new UnsupportedCharsetException(name); }
        }
        /// <summary>
        /// Always UTF-8 here, not the platform default charset.
        /// </summary>
        public static Charset defaultCharset() => new Charset(System.Text.Encoding.UTF8);
        public string name() => encoding.WebName.ToUpperInvariant();
        public override string toString() => name();
    }

    [Serializable]
    public class UnsupportedCharsetException : java.lang.IllegalArgumentException
    {
        public UnsupportedCharsetException(string name) : base(name) { }
    }
}

namespace java.sql
{
    public interface Blob
    {
        long length();
        byte[] getBytes(long pos, int length);
        java.io.InputStream getBinaryStream();
    }
}

namespace java.security
{
    [Serializable] public class GeneralSecurityException : java.lang.Exception { public GeneralSecurityException() { } public GeneralSecurityException(string m) : base(m) { } }
    [Serializable] public class NoSuchAlgorithmException : GeneralSecurityException { public NoSuchAlgorithmException() { } public NoSuchAlgorithmException(string m) : base(m) { } }
    [Serializable] public class KeyException : GeneralSecurityException { public KeyException() { } public KeyException(string m) : base(m) { } }
    [Serializable] public class InvalidKeyException : KeyException { public InvalidKeyException() { } public InvalidKeyException(string m) : base(m) { } }
    public interface Key { string getAlgorithm(); byte[] getEncoded(); }
}

namespace javax.crypto
{
    public interface SecretKey : java.security.Key { }

    /// <summary>javax.crypto.Mac for the HMAC algorithms.</summary>
    public class Mac : java.lang.Object
    {
        private readonly string algorithm;
        private System.Security.Cryptography.HMAC hmac;
        private readonly System.IO.MemoryStream data = new System.IO.MemoryStream();
        private Mac(string algorithm) { this.algorithm = algorithm; }
        public static Mac getInstance(string algorithm)
        {
            switch (algorithm.ToUpperInvariant())
            {
                case "HMACSHA1": case "HMACSHA256": case "HMACMD5": case "HMACSHA512": return new Mac(algorithm);
                default: throw new java.security.NoSuchAlgorithmException("Algorithm " + algorithm + " not available");
            }
        }
        public string getAlgorithm() => algorithm;
        public void init(java.security.Key key)
        {
            byte[] k = key.getEncoded();
            switch (algorithm.ToUpperInvariant())
            {
                case "HMACSHA1": hmac = new System.Security.Cryptography.HMACSHA1(k); break;
                case "HMACSHA256": hmac = new System.Security.Cryptography.HMACSHA256(k); break;
                case "HMACSHA512": hmac = new System.Security.Cryptography.HMACSHA512(k); break;
                default: hmac = new System.Security.Cryptography.HMACMD5(k); break;
            }
            data.SetLength(0);
        }
        /// <summary>
        /// Bytes are buffered even before init, where Java throws IllegalStateException.
        /// </summary>
        public void update(byte[] b) => data.Write(b, 0, b.Length);
        public void update(byte b) => data.WriteByte(b);
        public byte[] doFinal()
        {
            if (hmac == null) throw new java.lang.IllegalStateException("MAC not initialized");
            byte[] r = hmac.ComputeHash(data.ToArray());
            data.SetLength(0);
            return r;
        }
        public byte[] doFinal(byte[] b) { update(b); return doFinal(); }
    }
}

namespace javax.crypto
{
    /// <summary>javax.crypto.Cipher for "DES" (DES/ECB/PKCS5Padding, the Java default) and "AES".</summary>
    public class Cipher : java.lang.Object
    {
        public const int ENCRYPT_MODE = 1, DECRYPT_MODE = 2;
        private readonly string transformation;
        private System.Security.Cryptography.ICryptoTransform transform;
        private Cipher(string t) { transformation = t; }
        public static Cipher getInstance(string transformation)
        {
            // Only the algorithm part of the transformation is read: any mode or padding named
            // after it is ignored, and init always uses ECB with PKCS7 padding, so
            // AES/CBC/PKCS5Padding runs as ECB here.
            string alg = transformation.Split('/')[0].ToUpperInvariant();
            if (alg != "DES" && alg != "AES") throw new java.security.NoSuchAlgorithmException("Cannot find any provider supporting " + transformation);
            return new Cipher(transformation);
        }
        public void init(int mode, java.security.Key key)
        {
            byte[] k = key.getEncoded();
            System.Security.Cryptography.SymmetricAlgorithm alg;
            if (transformation.ToUpperInvariant().StartsWith("DES"))
            {
                if (k.Length < 8) throw new java.security.InvalidKeyException("Wrong key size");
                alg = System.Security.Cryptography.DES.Create();
                byte[] k8 = new byte[8]; Array.Copy(k, k8, 8); k = k8;
            }
            else alg = System.Security.Cryptography.Aes.Create();
            alg.Mode = System.Security.Cryptography.CipherMode.ECB;
            alg.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            try { transform = mode == ENCRYPT_MODE ? alg.CreateEncryptor(k, null) : alg.CreateDecryptor(k, null); }
            catch (System.Security.Cryptography.CryptographicException x) { throw new java.security.InvalidKeyException(x.Message); }
        }
        public byte[] doFinal(byte[] input)
        {
            if (transform == null) throw new java.lang.IllegalStateException("Cipher not initialized");
            // Every crypto failure, input of a wrong length included, becomes BadPaddingException;
            // Java throws IllegalBlockSizeException for that case.
            try { return transform.TransformFinalBlock(input, 0, input.Length); }
            catch (System.Security.Cryptography.CryptographicException x) { throw new BadPaddingException(x.Message); }
        }
    }

    [Serializable] public class BadPaddingException : java.security.GeneralSecurityException { public BadPaddingException(string m) : base(m) { } }
}

namespace javax.crypto.spec
{
    public class SecretKeySpec : java.lang.Object, javax.crypto.SecretKey
    {
        private readonly byte[] key;
        private readonly string algorithm;
        public SecretKeySpec(byte[] key, string algorithm)
        {
            if (key == null || algorithm == null) throw new java.lang.IllegalArgumentException("Missing argument");
            if (key.Length == 0) throw new java.lang.IllegalArgumentException("Empty key");
            this.key = (byte[])key.Clone(); this.algorithm = algorithm;
        }
        public string getAlgorithm() => algorithm;
        public byte[] getEncoded() => (byte[])key.Clone();
        public string getFormat() => "RAW";
    }
}

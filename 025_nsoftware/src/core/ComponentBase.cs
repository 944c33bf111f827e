/*
 * Base for the components. It holds shared string and byte constants, the synchronization object
 * that subclasses lock on, charset settings kept in an iph80t handler, and a slot for an error
 * recorded by one call and thrown by a later one. SetError stores the first error, and
 * ThrowPendingErrors throws and clears it. Config takes a property string and either returns a
 * current value or sets a new one; unknown names fail with 202, and subclasses override it and
 * fall back to this version.
 */
namespace nsoftware.core {
    using System;
    using System.Configuration;
    internal class ComponentBase : IDisposable {
        public static byte[] EmptyBytes;
        public static char[] EmptyChars;
        public static String EmptyString;
        public static String CR;
        public static String LF;
        public static String CRLF;
        public static String Colon;
        public static String EmptyText;
        public static byte[] CRBytes;
        public static byte[] LFBytes;
        public static byte[] CRLFBytes;
        public static byte[] DoubleCRLFBytes;
        public static String LineTerminator;
        public static byte[] LineTerminatorBytes;
        public static String Backslash;
        /// <summary>
        /// Builds the CR, LF and CRLF forms; LineTerminatorBytes is derived from CRLF through
        /// iph80dj.d.
        /// </summary>
        static ComponentBase() {
            EmptyBytes = new byte[0];
            EmptyChars = new char[0];
            EmptyString = "";
            CR = "\r";
            LF = "\n";
            CRLF = CR + LF;
            Colon = ":";
            EmptyText = "";
            CRBytes = new byte[1];
            LFBytes = new byte[1];
            CRLFBytes = new byte[2];
            DoubleCRLFBytes = new byte[4];
            CRBytes[0] = 13;
            LFBytes[0] = 10;
            CRLFBytes[0] = 13;
            CRLFBytes[1] = 10;
            DoubleCRLFBytes[0] = 13;
            DoubleCRLFBytes[1] = 10;
            DoubleCRLFBytes[2] = 13;
            DoubleCRLFBytes[3] = 10;
            LineTerminator = CRLF;
            LineTerminatorBytes = iph80dj.d(LineTerminator);
            Backslash = "\\";
            // Any exception from reading configuration is swallowed, so it can't make type
            // initialization fail.
            try {
                ConfigurationSettings.GetConfig("");
            } catch (System.Exception) {
            }
        }
        public bool Flag = false;
        protected internal iph80t charsetHandler = new iph80t(false);
        protected internal iph80bd pendingError = null;
        protected internal iph80bd secondaryError = null;
        protected internal Object syncRoot = null;
        /// <summary>
        /// obj must not be null (error 202). GetDefaultCharsetMode is virtual and runs here, before
        /// a derived constructor's body, so an override can't rely on fields set in that body.
        /// </summary>
        protected internal ComponentBase(Object obj) {
            SetSyncRoot(obj);
            SetCharsetMode(GetDefaultCharsetMode());
        }
        internal Object GetSyncRoot() {
            return syncRoot;
        }
        internal void SetSyncRoot(Object obj) {
            if (obj == null)
                throw new iph80bd(202, "Synchronization object cannot be null.");
            syncRoot = obj;
        }
        protected internal virtual int GetDefaultCharsetMode() {
            // Mode 1 when the system default code page is 932, otherwise 0.
            return (System.Text.Encoding.Default.CodePage == 932 ? 1 : 0);
        }
        /// <summary>
        /// Dispose() does not call GC.SuppressFinalize, so after Dispose(true) the finalizer can
        /// still call Dispose(false); overrides must handle both calls.
        /// </summary>
        ~ComponentBase() {
            Dispose(false);
        }
        public void Dispose() {
            Dispose(true);
        }
        public virtual void Dispose(bool disposing) {
        }
        public virtual void SetGuiAvailable(bool value) {
        }
        public virtual void SetCharsetMode(int charSetMode) {
            charsetHandler.a(charSetMode);
        }
        public virtual int GetCharsetMode() {
            return charsetHandler.a();
        }
        public virtual void SetCharset(String charSetIn) {
            charsetHandler.b(charSetIn);
        }
        public virtual String GetCharset() {
            return charsetHandler.b();
        }
        /// <summary>
        /// A null argument clears the pending error; otherwise only the first error is kept, and
        /// later ones are dropped until it is cleared. Other exception types are wrapped in
        /// iph80bd.
        /// </summary>
        public virtual void SetError(Exception exception) {
            if (exception == null) {
                pendingError = null;
            } else
                if (pendingError == null)
                pendingError = exception is iph80bd ? (iph80bd)exception : new iph80bd(exception);
        }
        /// <summary>
        /// The pending error is thrown first and cleared in finally, so it is thrown once; a
        /// secondary error is thrown only by a call that finds no pending error.
        /// </summary>
        protected internal void ThrowPendingErrors() {
            if (pendingError != null) {
                try {
                    throw pendingError;
                } finally {
                    pendingError = null;
                }
            }
            if (secondaryError != null) {
                try {
                    throw secondaryError;
                } finally {
                    secondaryError = null;
                }
            }
        }
        protected internal virtual String Config(iph80de configData) {
            // When configData.a() is true the current value is returned; otherwise the value in
            // configData is applied and an empty string is returned.
            if (configData.a("charset") || configData.a("encoding")) {
                if (configData.a())
                    return GetCharset();
                SetCharset(configData.f());
            } else
                if (configData.a("charsetmode")) {
                if (configData.a())
                    return EmptyString + GetCharsetMode();
                SetCharsetMode(configData.b());
            } else
                throw new iph80bd(202, "Unknown config property name \"" + configData.g() + "\".");
            return EmptyString;
        }
        public String Config(String confProp) {
            return Config(new iph80de(confProp));
        }
        /// <summary>
        /// A null error reports code 0 with "OK".
        /// </summary>
        public void ReportError(iph80bd ex) {
            if (ex != null)
                OnError(ex.b(), ex.aw());
            else
                OnError(0, "OK");
        }
        public virtual void OnError(int errorCode, String description) {
        }
    }
}

/*
 * Carries three switches for a validation run: disable auto-fix, validate from cache, and disable
 * error correction. All three default to false.
 */
namespace Solbetia.Foundation.Configurator.Contract
{
    public class ValidaitonOptions
    {
        // Flag to prevent auto fix
        bool disableAutoFix;

        public bool DisableAutoFix
        {
            get { return disableAutoFix; }
            set { disableAutoFix = value; }
        }

        bool validateFromCache;

        public bool ValidateFromCache
        {
            get { return validateFromCache; }
            set { validateFromCache = value; }
        }

        bool disableErrorCorrection;

        public bool DisableErrorCorrection
        {
            get { return disableErrorCorrection; }
            set { disableErrorCorrection = value; }
        }

        /// <summary>
        /// A plain "new ValidaitonOptions()" binds to this parameterless constructor rather than
        /// the all-optional one below; both give the same all-false result.
        /// </summary>
        public ValidaitonOptions()
        {
            this.DisableAutoFix = false;
            this.ValidateFromCache = false;
            this.DisableErrorCorrection = false;
        }

        public ValidaitonOptions(
            bool disableAutoFix = false,
            bool validateFromCache = false,
            bool disableErrorCorrection = false)
        {
            this.DisableAutoFix = disableAutoFix;
            this.ValidateFromCache = validateFromCache;
            this.DisableErrorCorrection = disableErrorCorrection;
        }
    }
}

/*
 * Gathers fixed string keys, each equal to its constant's own name, so callers share them without
 * repeating literals.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public static class EnvelopConstants
    {
        /// <summary>
        /// Being const, each value is copied into calling assemblies when they compile.
        /// </summary>
        public const string IsValid = "IsValid";
        public const string CountryCode = "CountryCode";
        public const string STK = "STK";
        public const string CCOID = "CCOID";
        public const string CCOPWD = "CCOPWD";
        public const string CCOPLID = "CCOPLID";
        public const string AvoidEOL = "AvoidEOL";
    }
}

/*
 * Fixed string values shared inside this assembly; the class has default internal access.
 */
namespace Solbetia.CiscoCORE.Translator.Implementation.Constants
{
    class CoreValues
    {
        /// <summary>
        /// Lower-case text forms of the boolean values, unlike the upper-case SYSTEM, USER, SPARE
        /// and SINGLE below.
        /// </summary>
        internal static readonly string TRUE = "true";
        internal static readonly string FALSE = "false";
        internal static readonly string BUNDLE = "bundle";
        internal static readonly string SYSTEM = "SYSTEM";
        internal static readonly string USER = "USER";
        internal static readonly string SPARE = "SPARE";
        internal static readonly string SINGLE = "SINGLE";
    }
}

/*
 * Shared static strings naming the XML attributes that configuration elements carry.
 */
namespace Solbetia.CiscoCORE.Translator.Implementation.Constants
{
    class CoreAttributes
    {
        internal static readonly  string MAPPING = "mapping";
        internal static readonly string TYPE = "type";
        internal static readonly string NEW = "new";
    }
}

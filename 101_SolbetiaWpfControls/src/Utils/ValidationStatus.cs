/*
 * Three validation states, with Valid at 0 as the default, plus an internal struct holding three
 * validation attribute strings.
 */
namespace Solbetia.WpfControls.Utils
{
    public enum ValidationStatus
    {
        Valid,
        NotValid,
        Unknown
    }

    internal struct ValidationAttributesData
    {
        internal string ValidationVer;
        internal string ValidationPriceListId;
        internal string ValidationLastUpdate;
    }
}

/*
 * Marks a selection option as recommended, promoted, hidden, excluded or automatic. The values run
 * 0 to 4 rather than powers of two, so they are not meant to be combined as bits.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public enum SelectionOptionFlag
    {
        [EnumMemberAttribute]
        Recommended = 0,
        [EnumMemberAttribute]
        Promoted = 1,
        [EnumMemberAttribute]
        Hidden = 2,
        [EnumMemberAttribute]
        Excluded = 3,
        [EnumMemberAttribute]
        Automatic = 4
    }
}

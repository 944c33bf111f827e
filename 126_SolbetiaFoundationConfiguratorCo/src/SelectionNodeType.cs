/*
 * Tells which kind of selection node an item is; SelectionOptionList reports OptionList.
 */
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public enum SelectionNodeType
    {
        [EnumMemberAttribute]
        Category = 0,
        [EnumMemberAttribute]
        OptionList = 1,
        [EnumMemberAttribute]
        SelectionOption = 2
    }
}

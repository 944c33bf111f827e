using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// Whether an option can currently be selected.
    /// </summary>
    [DataContract]
    public enum SelectionOptionStatus
    {
        [EnumMemberAttribute]
        Active = 0,
        [EnumMemberAttribute]
        Inactive = 1
    }
}

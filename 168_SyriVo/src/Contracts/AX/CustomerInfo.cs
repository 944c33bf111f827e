/*
 * One customer entry with an id, a name and a default flag.
 */
namespace SyriVo.Contracts.AX
{
    public class CustomerInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsDefault { get; set; }
    }
}

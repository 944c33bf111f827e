/*
 * Response carrying CustomerInfo entries alongside the shared status and message.
 */
using SyriVo.Contracts.AX;
using System.Collections.Generic;

namespace SyriVo.Contracts
{
    public class AXCustomersResponse : BaseResponse
    {
        public ICollection<CustomerInfo> Customers { get; set; }
    }
}

/*
 * Response wrapping one DeployInfo alongside the base status and message.
 */
using SyriVo.Contracts.Version;

namespace SyriVo.Contracts
{
    public class DeployInfoResponse : BaseResponse
    {
        public DeployInfo DeployInfo { get; set; }
    }    
}

/*
 * Shared bases: requests carry an API URL and a token, and responses carry a status and a message.
 * ResponseStatus separates HTTP failures, service failures and success.
 */
namespace SyriVo.Contracts
{
    public enum ResponseStatus
    {        
        HttpErrorResponseStatus,
        ServiceErrorResponseStatus,        
        SuccessResponseStatus
    }
    public class BaseRequest
    {
        public string APIURL { get; set; }
        public string Token { get; set; }
    }

    public class BaseResponse
    {
        public ResponseStatus Status { get; set; }
        public string Message { get; set; }        
    }     
}

/*
 * The upload request adds a path, a timestamp flag and an optional customer target. The response's
 * FileName can be set only inside its assembly.
 */
namespace SyriVo.Contracts
{
    public class FileUploaderRequest : BaseRequest
    {
        public string FilePath { get; set; }
        public bool AddTimeStamp { get; set; }
        public int? CustomerTargetId { get; set; }
    }

    public class FileUploaderResponse : BaseResponse
    {
        public string FileName { get; internal set; }
    }
}

/*
 * Bundles what a project upload needs into one request object: the file path, project id and name,
 * the logged-in user, and the data to bind once the upload succeeds. It also declares the callback
 * shape for reporting an upload's outcome. After construction only FilePath can be reassigned; the
 * other properties are set once by the constructor.
 */
using log4net;
using Solbetia.DXHubDAL.Model;
using System;

namespace Solbetia.DXHubDAL
{
    public class UploadProjectRequest
    {
        #region 属性
        /// <summary>
        /// 需要上传的项目文件
        /// </summary>
        public string FilePath { get; set; }
        /// <summary>
        /// 项目的唯一Id
        /// </summary>
        public string ProjectId { get; private set; }
        /// <summary>
        /// 上传项目的名称
        /// </summary>
        public string ProjectName { get; private set; }
        /// <summary>
        /// 当前登录用户信息
        /// </summary>
        public UserInfoType UserInfoTypeData { get; private set; }
        /// <summary>
        /// 上传项目成功之后需要绑定的数据
        /// </summary>
        public object ReturnData { get; private set; }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="filePath">路径需要拼接Path.Combine(fileInfo.DirectoryName, fileInfo.Name)</param>
        public UploadProjectRequest(string filePath, string projectId, string projectName, UserInfoType userInfoType, object returnData)
        {
            // Arguments are stored exactly as given, with no null or empty checks.
            FilePath = filePath;
            ProjectId = projectId;
            ProjectName = projectName;
            UserInfoTypeData = userInfoType;
            // ReturnData is held as an untyped object and is never inspected here.
            ReturnData = returnData;
        }
        #endregion
    }

    /// <summary>
    /// 项目自定义上传事件处理
    /// </summary>
    public delegate void CustomUploadFileCompletedEventHandler(object returnData, Exception ex, string result);
}

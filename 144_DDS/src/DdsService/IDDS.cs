namespace DDS.DdsService {
    using System.CodeDom.Compiler;
    using System;
    using System.ServiceModel;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DdsService.IDDS")]
    public interface IDDS {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDDS/GetUpdateInfo", ReplyAction="http://tempuri.org/IDDS/GetUpdateInfoResponse")]
        bool GetUpdateInfo(out DDS.DdsService.DDSUpdateInfo updateInfo, DDS.DdsService.UserInfo userInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDDS/GetUpdatesInfo", ReplyAction="http://tempuri.org/IDDS/GetUpdatesInfoResponse")]
        bool GetUpdatesInfo(out DDS.DdsService.DDSUpdatesInfo updateInfo, DDS.DdsService.UserInfo userInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDDS/SetTrackingInformation", ReplyAction="http://tempuri.org/IDDS/SetTrackingInformationResponse")]
        bool SetTrackingInformation(DDS.DdsService.UserInfo userInfo, string trackingInfoName, string trackingInfoData, int trakingVersion);
    }
}

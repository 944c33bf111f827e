namespace DDS.DdsService {
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System;
    
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="AppType", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    public enum AppType {
        
        [EnumMemberAttribute()]
        None = 0,
        
        [EnumMemberAttribute()]
        DesignXpert = 1,
        
        [EnumMemberAttribute()]
        SalesXpertPlus = 2,
        
        [EnumMemberAttribute()]
        Server = 3,
    }

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="UserMode", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    [FlagsAttribute()]
    public enum UserMode {
        
        [EnumMemberAttribute()]
        Test = 1,
        
        [EnumMemberAttribute()]
        Production = 2,
        
        [EnumMemberAttribute()]
        Beta = 4,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ErrorCode", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    public enum ErrorCode {

        [EnumMemberAttribute()]
        None = 0,

        [EnumMemberAttribute()]
        UserNotAuthorized = 1,

        [EnumMemberAttribute()]
        AccountNotActive = 2,

        [EnumMemberAttribute()]
        PasswordIsEmpty = 3,

        [EnumMemberAttribute()]
        UserNameIsEmpty = 4,

        [EnumMemberAttribute()]
        SerialNumberIsEmpty = 5,

        [EnumMemberAttribute()]
        UpdaterVersionIsEmpty = 6,

        [EnumMemberAttribute()]
        DesignXpertVersionIsEmpty = 7,

        [EnumMemberAttribute()]
        ContentDbIsEmpty = 8,

        [EnumMemberAttribute()]
        ContentFilesIsEmpty = 9,

        [EnumMemberAttribute()]
        UserInfoIsEmpty = 10,

        [EnumMemberAttribute()]
        DBUnderMaintenance = 11,
    }
    
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DbType", Namespace="http://schemas.datacontract.org/2004/07/DDSService")]
    public enum DbType {
        
        [EnumMemberAttribute()]
        Access = 0,
        
        [EnumMemberAttribute()]
        SqlExpress2008 = 1,
        
        [EnumMemberAttribute()]
        LocalDB = 2,
        
        [EnumMemberAttribute()]
        Sqlite = 3,
    }
}

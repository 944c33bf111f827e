/*
 * Internal counterparts of the service enums in DDS.DdsService, numbered so that each shared
 * member has the same integer value as its counterpart there.
 */
namespace DDS 
{
  internal enum ErrorCodeEnum
  {
    None = 0,
    UserNotAuthorized,
    AccountNotActive,
    PasswordIsEmpty,
    UserNameIsEmpty,
    SerialNumberIsEmpty,
    UpdaterVersionIsEmpty,
    DesignXpertVersionIsEmpty,
    ContentDbIsEmpty,
    ContentFilesIsEmpty,
    UserInfoIsEmpty,
    DBUnderMaintenance,
    /// <summary>
    /// RequestFailed (12) has no counterpart in the service's ErrorCode.
    /// </summary>
    RequestFailed
  }

  internal enum AppTypeEnum
  {
    None,
    DesignXpert,
    SalesXpertPlus,
    Server
  }

  internal enum DatabaseTypeEnum
  {
    /// <summary>
    /// None is -1 so that Access starts at 0, matching DbType.
    /// </summary>
    None = -1,
    Access,
    SQLExpress,
    LocalDB,
    Sqlite
  }

  /// <summary>
  /// Modes combine bitwise, so Test | Beta is 5.
  /// </summary>
  [System.Flags]
  internal enum UserModeEnum
  {
    Test = 0x1,
    Production = 0x2,
    Beta = 0x4,
  }
}

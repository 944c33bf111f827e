using UpdaterServiceSetting;
using Contract;

namespace DDS
{
  /// <summary>
  /// Типы пакетов обновлений
  /// </summary>
  public enum PackageTypeEnum
  {
    /// <summary>
    /// Полный
    /// </summary>
    Full,
    /// <summary>
    /// Дельта обновление
    /// </summary>
    Delta
  }

  /// <summary>
  /// Интерфейс работы с банком данных обновлений
  /// </summary>
  public interface IDds
  {
    /// <summary>
    /// Возвращает данные об обновлении
    /// </summary>
    DdsResponse GetUpdateResponse(UpdaterServiceSetting.DdsRequest ddsRequest);

    /// <summary>
    /// Проверка данных ключа
    /// </summary>
    RegistrationStatus ValidateUserRegistrationData(Contract.RegistrationInfo regInfo, string validateServerUrl, ref string errorMessage);

    /// <summary>
    /// Отсылка информации о трекинге
    /// </summary>
    bool SendTrackingInformation(UpdaterServiceSetting.DdsRequest ddsRequest,  string name, string data, int version);

    /// <summary>
    /// Возвращает подходящие для плагина обновления
    /// </summary>
    DdsResponse GetAvailableCrsForPlugin(RegistrationInfo registrationInfo, string pluginName, string designXpertVersion);
  }
}

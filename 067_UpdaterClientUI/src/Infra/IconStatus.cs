/*
 * Five icon states: idle, downloading, building, ready and error.
 */
namespace UpdaterClientUI.Infra
{
    public enum IconStatus
    {
        Idle,
        Downloading,
        Building,
        Ready,
        Error
    }

}

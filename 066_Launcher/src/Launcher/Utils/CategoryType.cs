/*
 * Names five categories: data content, launcher, software, database and plugins.
 */
namespace Launcher.Utils
{
    public enum CategoryType
    {
        DataContent,
        Launcher,
        Software,
        Database,
        Plugins
    }
}

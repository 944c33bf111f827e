/*
 * Holds the fixed attribute and group names under which hub data and the custom version are stored
 * on a project.
 */
namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    public static class Constants
    {
        public static string HubGroupName => ".HubGroup";
        public static string HubAttrPrefix => ".HubAttr_";
        public static string CustomVersionAttrName => ".HubCustomVersion";
    }
}

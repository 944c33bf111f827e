/*
 * Adds extension methods to drawings and projects. One builds a device shape from a JSON product
 * description; the others read and write hub attributes and a custom version string, using the
 * names from Constants. Every project method accepts a null project: getters then return null and
 * setters do nothing.
 */
using DxAPI;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Newtonsoft.Json;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    using Project = DxAPI.Project;

    public static class Extensions
    {
        #region public methods (extensions to DxAPI Objects)
        public static Shape CreateShapeFromJSON(this Drawing drw, string jsonStr)
        {
            // Deserialization runs inside the delegate given to CreateDevice. A JSON literal null
            // makes the delegate return -1 instead of a generated device.
            return drw.CreateDevice(() => {
                ProductTreeItem product = JsonConvert.DeserializeObject<ProductTreeItem>(jsonStr);
                if (product == null)
                    return -1;
                return Solbetia.Foundation.Configurator.DeviceGenerator.GenerateFromProductTreeItem(new Solbetia.Foundation.Configurator.IDHandlerInfo(), product);
            });
        }

        public static string GetHubAttributeValue(this Project proj, string attrName)
        {
            // Only the prefix is added when reading, while the setter also files the value under
            // the hub group. Example: attrName Foo reads .HubAttr_Foo.
            return proj?.GetAttributeValue(Constants.HubAttrPrefix + attrName);
        }

        public static void SetHubAttributeValue(this Project proj, string attrName, string attrValue)
        {
            proj?.SetAttributeValue(Constants.HubGroupName, Constants.HubAttrPrefix + attrName, attrValue);
        }

        public static string GetCustomVersion(this Project proj)
        {
            return proj?.GetAttributeValue(Constants.CustomVersionAttrName);
        }

        public static void SetCustomVersion(this Project proj, string val)
        {
            // A null value removes the attribute rather than storing null; any other value goes
            // into the General group.
            if (val == null)
                proj?.RemoveAttribute(Constants.CustomVersionAttrName);
            else
                proj?.SetAttributeValue("General", Constants.CustomVersionAttrName, val);
        }
        #endregion
    }
}

/*
 * Attribute names and the site device name shared by the synchronizer. DX_SITE_NAME holds the same
 * ElterixSite text that Scope and Site declare locally.
 */
namespace ELTERIX.Advisors.Foundation.Synchronizer.Utils.DeviceAdapterUtils
{
    class DeviceAdapterConsts
    {
        internal const string IS_DRAWING_SET_AS_SITE_ATTRIBUTE_NAME = ".Is_Site_Value";
        internal const string VALIDATION_VERSION_ATTRIBUTE_NAME = "Validation Ver";
        internal const string DX_SITE_NAME = "ElterixSite";
        internal const string DRAWING_FULL_PATH_ATRRIBUTE_NAME = ".DrawingFullPath";
        internal const string SITE_NAME_ATTRIBUTE_NAME = ".SiteName";
    }
}

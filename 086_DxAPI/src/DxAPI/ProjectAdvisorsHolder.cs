/*
 * Project-adviser maintenance and upload-configuration queries.
 */
using NExpose;
using static global::Module1;

namespace DxAPI
{
    public partial class ProjectAdvisorsHolder
    {
        /// <summary>
        /// Does nothing when no adviser exists.
        /// </summary>
        public static unsafe void CleanAdvisorsList()
        {
            NreRuleEngine* adv = GetProjectAdviser();
            if (adv != null)
            {
                adv->CleanActionSets();
            }
        }

        public static UploadMethodType GetDefaultUploadConfigurationMethod()
        {
            // Returns CCW as a constant, without any native query.
            return UploadMethodType.CCW; // this is the default value!
        }

        /// <summary>
        /// The result is the plain availability of CCW upload.
        /// </summary>
        public static bool IsCCWUploadConfigurationMethodOnly()
        {
            bool isCCW = IsCCWUploadConfigurationAvailable();
            return isCCW;
        }

    }
}

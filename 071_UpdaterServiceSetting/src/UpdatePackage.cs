/*
 * One update to a target version, described by a package type and the list of URL entries to
 * download; DdsResponse gathers URL entries and file paths from these lists.
 */
using System.Collections.Generic;

namespace UpdaterServiceSetting
{
    public class UpdatePackage
    {
        public UpdateType PackageType { get; set; }

        public string ToVersion { get; set; }

        public List<UrlData> UrlDataList { get; set; }

        public UpdatePackage()
        {
        }

        public UpdatePackage(UpdateType packageType, string toVersion, List<UrlData> urlDataList)
        {
            this.PackageType = packageType;
            this.ToVersion = toVersion;
            this.UrlDataList = urlDataList;
        }

        public override string ToString()
        {
            // A null UrlDataList prints as empty; entries print via UrlData.ToString, which gives
            // only the URL.
            return string.Format("<PackageType = {0}> <ToVersion = {1}> <UrlsList = {2}>", PackageType, ToVersion,
                                 UrlDataList == null ? "" : string.Join(" , ", UrlDataList));
        }
    }
}

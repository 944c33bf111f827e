/*
 * Environment services that UsageTracker relies on: participation state, app config, ids, the
 * clock, timestamps and repository files.
 */
using JalreTix;
using System;
using System.Xml;

namespace JalreTix.Analytics.interfaces
{
    public interface IUtils
    {
        Consts.Analytics.ParticipationState ParticipationState { get; set; }

        string ApplicationName { get; }
        string ApplicationVersionId { get; }
        string ApplicationId { get; }

        /// <summary>
        /// UsageTracker reads numSecondsWaitBeforeStartSending through this and falls back to 10
        /// when the value does not parse as an int.
        /// </summary>
        string GetValueFromAppConfig(string keyName);
        bool AvailableInternetConnection { get; }

        string RepositoryDirectory { get; }
        string[] GetRepositoryFiles();
        bool DeleteRepositoryFiles();


        string CreateNewGuid();
        DateTime GetNow();

        void SaveXmlFile(XmlDocument xDoc, string path);
        void GetUsageTrackingInfoFromInfolog(out string privateApplicationId, out Consts.Analytics.ParticipationState state);
        int GetTimeStamp();
    }
}

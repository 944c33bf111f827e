/*
 * Checks whether a real network adapter is up, and downloads a file over the web. Availability
 * needs the system-wide flag plus at least one interface that is up, is not loopback or tunnel,
 * has no "virtual" in its name or description, and meets the minimum speed.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Web;

namespace ZenraFen
{
  public class NetworkInterfaceHelper
  {
    public static bool IsNetworkAvailable()
    {
      return IsNetworkAvailable(0);
    }

    public static bool IsNetworkAvailable(long minimumSpeed)
    {
      if (!NetworkInterface.GetIsNetworkAvailable())
        return false;

      foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
      {
        //filter so we see only Internet adapters
        if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback || ni.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
          continue;
        // Speed is in bits per second; the parameterless overload passes 0, which accepts any
        // speed.
        if (ni.Speed < minimumSpeed)
          continue;
        if (ni.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) continue;
        if (ni.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) continue;
        if (ni.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
          continue;
        return true;
      }
      return false;
    }

    /// <summary>
    /// errMsg is written only on failure, with the exception message.
    /// </summary>
    public static bool DownloadProject(string url, string filePath, ref string errMsg)
    {
      try
      {
        using (WebClient client = new WebClient())
        {
          client.DownloadFile(url, filePath);
        }
      }
      catch (Exception ex)
      {
        errMsg = ex.Message;
        return false;
      }

      return true;
    }
  }
}

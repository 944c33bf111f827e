/*
 * Storage usage figures: used and maximum volume as longs, plus a decimal percentage.
 */
namespace Solbetia.Online.Central.Public.Tokens
{
    public class UsedUserVolumeToken
    {
        public long UsedVolume { get; set; }
        public long MaxVolume { get; set; }
        public decimal UsedPercentage { get; set; }
    }
}

/*
 * Reports used and maximum volume as longs, with the used share as a decimal.
 */
namespace DravoVex.Public.Tokens {
    public class UsedUserVolumeToken {
        public long UsedVolume { get; set; }
        public long MaxVolume { get; set; }
        public decimal UsedPercentage { get; set; }
    }
}

/*
 * Item request that also records a user ID and last-update time.
 */
using System;

namespace Solbetia.Online.Central.Public.Tokens
{
    public class SharedVersionToken : ItemRequestToken
    {
        public string UserId { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}

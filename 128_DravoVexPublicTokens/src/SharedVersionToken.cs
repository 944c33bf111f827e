/*
 * Item request extended with a user id and a last update time.
 */
using System;

namespace DravoVex.Public.Tokens {
    public class SharedVersionToken : ItemRequestToken {
        public string UserId { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}

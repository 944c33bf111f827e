/*
 * Item request that carries a list of tags for the item.
 */
using System.Collections.Generic;

namespace DravoVex.Public.Tokens {
    public class TagsUpdateRequestToken : ItemRequestToken{
        public List<string> TagsList { get; set; }
    }
}

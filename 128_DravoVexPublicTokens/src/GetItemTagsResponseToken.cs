/*
 * Holds two tag lists, one for the item and one for its parent.
 */
using System.Collections.Generic;

namespace DravoVex.Public.Tokens {
    public class GetItemTagsResponseToken {
        public List<string> TagsList { get; set; }
        public List<string> ParentTagsList { get; set; }
    }
}

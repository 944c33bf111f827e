/*
 * Root token carrying the meta key that the derived tokens here inherit.
 */
namespace DravoVex.Public.Tokens {
    public class KeyToken {
        public string MetaKey { get; set; }
    }
}

/*
 * Keyed outcome of an operation: a done flag and a message.
 */
namespace DravoVex.Public.Tokens {
    public class ResultToken : KeyToken {
        public bool Done { get; set; }
        public string Message { get; set; }
    }
}

/*
 * Pairs an integer id with a name. Unset, they default to 0 and null.
 */
namespace CommonDTO
{
    public class IdNameObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}

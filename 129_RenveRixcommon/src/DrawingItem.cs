/*
 * Plain data item with an id, names, a comment, a selection flag and a parent link that lets items
 * form a tree.
 */
namespace RenveRix.common
{
    public class DrawingItem
    {
        public string Name { get; set; }
        public DrawingItem Parent { get; set; }
        public int Id { get; set; }
        public bool IsSelected { get; set; }
        public string Comment { get; set; }
        public string DisplayName { get; set; }
    }
}

/*
 * Plain data holder that pairs a Title string with a Name string.
 */
namespace RenveRix.common
{
    public class EcmList
    {
        public string Title { get; set; }
        public string Name { get; set; }
        
      
    }
}

/*
 * Declares an empty public class whose only constructor does nothing.
 */
namespace CSAWrapper
{
    public class Class1
    {
        public Class1()
        {

        }
    }
}

/*
 * Declares the entry point Main, whose body performs no work.
 */
using System.Windows.Forms;

namespace ImportPricelist
{
    public class Program
    {
        public static void Main(string[] args)
        {
        }
    }
}

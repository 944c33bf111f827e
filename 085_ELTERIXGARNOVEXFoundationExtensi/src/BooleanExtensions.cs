/*
 * Extension methods that turn a bool into "Yes"/"No" text, in mixed case or in upper case.
 */
namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class BooleanExtensions
    {
        //---------------------------------------------------

        public static string ToYesNo(this bool value)
        {
            return value ? "Yes" : "No";
        }

        public static string ToYESNO(this bool value)
        {
            return value ? "YES" : "NO";
        }
    }
}

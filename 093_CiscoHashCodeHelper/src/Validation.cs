/*
 * Four device validation states with explicit values from 0 to 3.
 */
namespace CiscoHashCodeHelper
{
    public enum Validation
    {
        NonConfigurable = 0x0,

        ValidatedWithLatestLibrary = 0x1,

        ValidatedWithOldLibrary = 0x2,

        NotValidated = 0x3
    }
}

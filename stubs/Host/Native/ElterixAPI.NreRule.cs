// Stands in for the native host's ElterixAPI::NreRule, the base of a rule definition: its order at
// +4 and price at +8.
namespace ElterixAPI
{
    public struct NreRule
    {
    }
}

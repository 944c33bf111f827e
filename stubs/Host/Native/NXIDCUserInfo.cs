// Stands in for the native host's NXIDCUserInfo: a user of the data center.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NXIDCUserInfo
{
}

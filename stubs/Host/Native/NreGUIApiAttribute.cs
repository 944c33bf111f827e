// Stands in for the native host's NreGUIApiAttribute: an attribute shown in the GUI.
// A pointer to it is what the wrappers hold; the host stand-in gives it meaning (see NativeHeap).
public struct NreGUIApiAttribute
{
}

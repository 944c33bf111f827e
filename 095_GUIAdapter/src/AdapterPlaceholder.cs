/*
 * Declares an empty public class in GUIAdapter with no members.
 */
using GUIAdapter;

namespace GUIAdapter
{
    public class AdapterPlaceholder
    {
    }
}
